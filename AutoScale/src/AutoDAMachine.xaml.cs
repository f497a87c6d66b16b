/*
 * Runs the main screen of a machine with two scales. On load it builds a DSFAB from the system
 * settings and stores it in ss. It binds ss's real-time objects to the run buttons, barcode,
 * alarm, tank and batch areas, then builds the tank and work-order-batch cells in code. The
 * six-row work order schedule is reloaded from the database by a startup task, a 15-second poll
 * when MES is on, and refresh events from B_MainForm, DR, the Modbus server and ss. Operator
 * actions (run buttons, function buttons, tank clicks, menu items and F8) are forwarded to ss,
 * behind a dongle check, confirmation boxes and the rights deleg1 applies after each login. Both
 * scales' grids get the same number of columns, the larger of ScaleNum and Scale2Num, and the
 * shorter scale is padded with blank cells.
 */
using CustomControl;
using ElmeRen.MicroScale.Business.CustomMachine;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass;
using OPC = ElmeRen;
using FormulaDetailModel = ElmeRen.MicroScale.Business.CustomModel.FormulaDetailModel;
using OPCSystemSetting = CustomScale.Business.Common.SystemManage.SystemClass.OPCSystemSetting;
using Function = TcpTxRx.Function;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using AutoScale.BLL;
using Common;
using UserAuthority;
using System.Threading.Tasks;
using System.Data.SqlClient;
using AutoScale.Model;
using AutoScale.BLL.Forms;
using System.Windows.Input;
using TcpTxRx;
using AutoScale.Forms;

namespace AutoScale
{
    public partial class AutoDAMachine : BaseWindow
    {
        /// <summary>
        /// Settings object built once in Window_Loaded from SysteSetting and passed to the DSFAB
        /// constructor. It stays null if Loaded throws before that point. deleg1 overwrites its
        /// OperatorID on each login. InitLoadBucket reads its EachScaleBucketNum, so it must be set
        /// before the grids are built.
        /// </summary>
        private SystemSetting opcSystemSetting;

        /// <summary>
        /// Holds the DSFAB created in Window_Loaded. Every handler that drives the machine goes
        /// through this field, and most of them test it for null first, because it stays null when
        /// Loaded fails before the assignment.
        /// </summary>
        private SwitchScale ss;

        /// <summary>
        /// Created only when MESExist is true, and only its GetMessage event is used here. Without
        /// MES it stays null and no DR message reaches this window.
        /// </summary>
        private DR dr;

        /// <summary>
        /// Only loads the XAML. All wiring, tasks and grid building wait for Window_Loaded and
        /// WindowRendered.
        /// </summary>
        public AutoDAMachine()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Setup runs in a fixed order: schedule colours and line label, the clock task, refresh
        /// subscriptions, the first database load, the MES poll, the Modbus hook, then the settings
        /// object, the machine object, its DataContexts and finally the tank and batch grids. The
        /// grids come last because InitLoadBucket reads opcSystemSetting and checks ss. Any
        /// exception in the outer try is logged and skips every later step.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // 出錯顯示紅色
                ErrorMsg.FontColor= AutoScale.UserControls.uc.CellFontColor.Red;

                // 工單進度表初始顏色
                WoSchedule1.TbColor =  AutoScale.UserControls.uc.WoScheduleColor.Finished;
                // Rows 1 and 2 start as Finished, row 3 as Running and rows 4 to 6 as Waiting. A
                // refresh replaces a row's colour only for OrderState 1, 2 or 3, so a starting
                // colour stays on any row the database never fills.
                WoSchedule2.TbColor =  AutoScale.UserControls.uc.WoScheduleColor.Finished;
                WoSchedule3.TbColor =  AutoScale.UserControls.uc.WoScheduleColor.Running;
                WoSchedule4.TbColor =  AutoScale.UserControls.uc.WoScheduleColor.Waiting;
                WoSchedule5.TbColor =  AutoScale.UserControls.uc.WoScheduleColor.Waiting;
                WoSchedule6.TbColor =  AutoScale.UserControls.uc.WoScheduleColor.Waiting;


                // 工單右上表格的最後一排，底部無邊框
                WoSchedule6.TbStyle=UserControls.uc.UserControlStyles.DownSide;


                // The machine ID is used as text without parsing, so MachineID "05" shows as
                // "#05".
                LineNo.Text = "#" + Common.Mtd.MachineID;

                // run the 時間滾動
                Task t1 = new Task(() =>
                {
                    // The loop runs until the process ends, sleeping one second per pass.
                    // Dispatcher.Invoke blocks the task until the UI thread has written the
                    // fields, so at most one clock update is ever waiting on the dispatcher.
                    while (true)
                    {
                        GridTime.Dispatcher.Invoke(
                            new Action(() =>
                            {
                                // Date and time come from one DateTime.Now reading, so the two
                                // fields always show the same instant. The HH format gives a
                                // 24-hour clock, for example "14:05:09".
                                DateTime dt = DateTime.Now;
                                EquipDate.Text = dt.ToString("yyyy/MM/dd");
                                EquipTime.Text = dt.ToString("HH:mm:ss");
                            })
                        );
                        System.Threading.Thread.Sleep(1000);
                    };
                }
                );
                t1.Start();

                // 设备从Scada机台在修改工单号时刷新显示
                AutoScale.BLL.B_MainForm.RefreshWorkOrder += new B_MainForm.ParamEventArgs(() =>
                {
                    // The refresh marshals its own UI work to the dispatcher, so this handler
                    // works from whatever thread raises the static event.
                    WorkOrderSechdule_Refresh();
                });

                // 工单批次每有修改
                AutoScale.BLL.B_MainForm.UpdateWorkOrderBatch += new B_MainForm.UpdateWorkOrderBatchEventArgs((string WorkOderNo, int Batch) =>
                {
                    WorkOrderSechdule_Refresh(WorkOderNo, Batch);
                });

                // The first work order load runs off the UI thread, so a slow or missing database
                // does not block Loaded. The connection-failure box is marshalled back to the
                // dispatcher.
                Task t2 = new Task(() =>
                {
                    // 程式启动时刷新一次工单表内容
                    if (!Common.Mtd.DatabaseConnectionOK)
                    {
                        System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            new WMsgBox("ERROR", "Database connection failure").ShowDialog();
                        }));
                        // Returning here leaves the schedule with its starting colours until an
                        // event or the MES poll triggers another refresh.
                        // WorkOrderSechdule_Refresh repeats the same connection check on every
                        // later call.
                        return;
                    }
                    else
                        WorkOrderSechdule_Refresh();
                });
                t2.Start();

                // 如果MES啟用，工單需要TCPIP 檢測更新頁面
                if (Common.Mtd.MESExist)
                {
                    dr = new DR();

                    dr.GetMessage += new DR.GetMessageArgs((Function.MessageType mt) =>
                    {
                        // Every other message type from dr is ignored by this window.
                        if (mt == Function.MessageType.ReRunWO)
                        {
                            WorkOrderSechdule_Refresh();
                        }
                    });


                    // With MES enabled, the schedule is also polled every 15 seconds in addition
                    // to the DR ReRunWO message. A refresh is therefore never more than about 15
                    // seconds late, even if a message is missed.
                    Task t3 = new Task(() =>
                    {
                        while (true)
                        {
                            // The sleep comes before the refresh, so the first poll runs 15
                            // seconds after Loaded. Each refresh runs on this task's thread and
                            // holds it for the length of the database read, so polls never overlap
                            // each other.
                            System.Threading.Thread.Sleep(15000);

                            WorkOrderSechdule_Refresh();
                        }
                    });
                    t3.Start();
                }


                // Subscribing to the Modbus refresh event has its own try block. A failure there
                // is shown to the operator and does not stop the rest of Loaded.
                try
                {
                    if (Common.Mtd.UseModbusInterface)
                    {
                        // The event is static and the lambda captures this window, so the
                        // subscription holds a reference to the window for the life of the
                        // process.
                        AutoScale.Business.ModbusServer.CustomFunCodeRefreshWOEvent += new AutoScale.Business.ModbusServer.CustomFunCodeRefreshWOArgs(() =>
                        {
                            WorkOrderSechdule_Refresh();
                        });
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }



                // int.Parse throws on a non-numeric MachineType. The outer catch then only logs
                // it, so the rest of Loaded is skipped, including the bindings and the layout.
                int MachineType = int.Parse(AutoScale.Business.Common.SystemClass.SysteSetting.MachineType);

                // EachScaleBucketNum is the only derived field. FunctionType 1 gives one bucket
                // per tank column and any other value gives two, and that number drives tank
                // numbering and the second grid row in InitLoadBucket. The other fields are copied
                // from SysteSetting as they are at load time. OperatorID starts as the user logged
                // in now.
                opcSystemSetting = new SystemSetting
               {
                   ScaleNum = Business.Common.SystemClass.SysteSetting.ScaleNum,
                   Scale2Num = Business.Common.SystemClass.SysteSetting.Scale2Num,

                   MachineNum = Business.Common.SystemClass.SysteSetting.MachineNum,
                   EachScaleBucketNum = Business.Common.SystemClass.SysteSetting.FunctionType == 1 ? 1 : 2,

                   BU_Code = Business.Common.SystemClass.SysteSetting.BU_Code,
                   BucketLowGaugeValue = Business.Common.SystemClass.SysteSetting.BucketLowGaugeValue,
                   ContinuousProduction = Business.Common.SystemClass.SysteSetting.ContinuousProduction,
                   CreateBarcode = Business.Common.SystemClass.SysteSetting.CreateBarcode,
                   FactoryCode = Business.Common.SystemClass.SysteSetting.FactoryCode,
                   FoolProofing = Business.Common.SystemClass.SysteSetting.FoolProofing,
                   MachineID = Business.Common.SystemClass.SysteSetting.MachineID,
                   MESExist = Business.Common.SystemClass.SysteSetting.MESExist,
                   PrintBarcode = Business.Common.SystemClass.SysteSetting.PrintBarcode,

                   ScanBarcodeCOM = Business.Common.SystemClass.SysteSetting.ScanBarcodeCOM,
                   CompletedBarcodeExDateAddDays = Business.Common.SystemClass.SysteSetting.CompletedBarcodeExDateAddDays,
                   MachineType = Business.Common.SystemClass.SysteSetting.MachineType,
                   OperatorID = UserAuthority.Common.Mtd.UserName
               };



                // Both event handlers are attached before the DataContexts are set. That way a
                // work order change or a formula request raised by DSFAB reaches this window.
                ss = new DSFAB(opcSystemSetting, new ElmeRen.MicroScale.Business.Common.SystemManage.InertiaSetting
                {
                    FirstAngle = AutoScale.Business.Common.SystemClass.InertiaSetting.FirstAngle,
                    SecondAngle = AutoScale.Business.Common.SystemClass.InertiaSetting.SecondAngle,
                    ThirdAngle = AutoScale.Business.Common.SystemClass.InertiaSetting.ThirdAngle,
                });
                ss.WorkOrderChange += new OPC.MicroScale.Business.CustomMachine.SwitchScale.WorkOrderChangeEventArgs(ss_WorkOrderChange);
                ss.FormualToChoose += new OPC.MicroScale.Business.CustomMachine.SwitchScale.ActionEventArgs(ss_FormualToChoose);

                //button
                btnRun.DataContext = ss.MachineRealTime;
                // btnRun and FunBtn share MachineRealTime, while the second run button gets the
                // separate MachineRealTime_02. FunBtn_ClickReset and FunBtn_AutoManualMode read
                // btnRun.RunState, never btnRun_2's.
                btnRun_2.DataContext = ss.MachineRealTime_02;


                //Barcode
                Barcode.DataContext = ss.BarcodeNotify;
                ErrorBarcodeGrid.DataContext = ss.BarcodeNotify;

                //Tanks
                GridABucketBody.DataContext = ss.TanksRealTime;//需要这样重复构建，否则GridTBucketBody无法绑定数据
                GridTBucketBody.DataContext = ss.TanksRealTime;
                //WO
                GridAWoBatchBody.DataContext = ss.WoBatchsRealTime;
                // The binding paths set in InitLoadBucket and InitLoadWoBatch, such as
                // WoBatchNotify_NO_15.Batch, resolve against these DataContexts by inheritance,
                // because the cells are added as children of these grids.
                GridTWoBatchBody.DataContext = ss.WoBatchsRealTime;

                //Function Button
                FunBtn.DataContext = ss.MachineRealTime; //读写状态

                ErrorMsg.DataContext = ss.Alarm;


                //init UI
                InitLoadBucket();
                // InitLoadBucket catches and logs its own errors, so InitLoadWoBatch still runs
                // when the tank grids fail partway.
                InitLoadWoBatch();
            }
            catch (Exception ex)
            {
                // Only logged: a failure here leaves the window open with whatever was set up
                // before the throw, and the operator is not told.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 手动选择配方
        /// </summary>
        private void ss_FormualToChoose(object obj)
        {
            try
            {
                // A fresh dialog is created for each request. Its FormulaChoosed callback maps the
                // chosen row field by field onto a FormulaDetailModel and sends it to ss.
                var fcfc = new frm_ManualChooseFormula();

                fcfc.FormulaChoosed +=new frm_ManualChooseFormula.PopEventArgs(fe =>
                  {
                      // Most fields pass through unchanged. ParamID becomes ID, FormulaCode
                      // becomes FormulaNo, MaterialWeight becomes SetValue, Inching becomes Inch
                      // and DropDiff becomes Drop.
                      FormulaDetailModel formulaDetailModel = new FormulaDetailModel();
                      formulaDetailModel.ID = fe.ParamID;
                      formulaDetailModel.FormulaNo = fe.FormulaCode;
                      formulaDetailModel.BucketNo = fe.BucketNo;
                      // ConduitNo is given the same value as BucketNo.
                      formulaDetailModel.ConduitNo = fe.BucketNo;
                      formulaDetailModel.MaterialNo = fe.MaterialNo;
                      formulaDetailModel.SetValue = fe.MaterialWeight;
                      formulaDetailModel.Speed1 = fe.Speed1;
                      formulaDetailModel.Speed2 = fe.Speed2;
                      formulaDetailModel.Speed3 = fe.Speed3;
                      formulaDetailModel.Inch = fe.Inching;
                      formulaDetailModel.Drop = fe.DropDiff;
                      formulaDetailModel.Tolerance = fe.Tolerance;
                      // ConduitSerialNo comes from the last two characters of BucketNo, parsed as
                      // decimal and rounded up. Example: "T07" gives 7. An empty or null BucketNo
                      // gives 0. A BucketNo shorter than two characters makes Substring throw, and
                      // the handler then only logs the error.
                      formulaDetailModel.ConduitSerialNo = int.Parse((string.IsNullOrEmpty(formulaDetailModel.BucketNo) ? "0" : Math.Ceiling(decimal.Parse(formulaDetailModel.BucketNo.Substring(formulaDetailModel.BucketNo.Length - 2))).ToString()));


                      if (ss != null)
                      {
                          // The formula is written only if the machine object exists, since the
                          // dialog may outlive a failed Loaded.
                          ss.ONS_ManualFormulaWrite(formulaDetailModel);
                      }
                  });

                // ShowDialog blocks here, so any formula write from the callback happens while
                // this handler is still on the stack.
                fcfc.ShowDialog();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }


        /// <summary>
        /// 设备工单换单事件
        /// </summary>
        /// <param name="workOrderNo"></param>
        private void ss_WorkOrderChange(string workOrderNo)
        {
            // Reloads the whole schedule from the database instead of changing one row.
            this.WorkOrderSechdule_Refresh();
        }

        /// <summary>
        /// 加密狗是否存在
        /// </summary>
        /// <returns></returns>
        private bool ct_LicenseEvent()
        {
            // Any exception from the dongle check counts as "no license", so a missing driver
            // blocks run as well.
            try
            {
                // A new checker is created on each call, so every run or stop click performs a
                // fresh check. EncryptDogState is read only after WORunEncryptDogCheck has
                // returned.
                EncryptDogMtd dogMtd = new EncryptDogMtd();
                dogMtd.WORunEncryptDogCheck();
                return dogMtd.EncryptDogState;
            }
            catch
            {
                return false;
            }
            
        }

        /// <summary>
        /// Maps each run-button state to one machine call. Only RunOrStop is behind the dongle
        /// check. BlueStart and BlueStop call the same ONS_Pause, with true and false. RedOrGreen
        /// and any unlisted value fall into the empty default and do nothing.
        /// </summary>
        private void ccSRun_ccClick(SRunEnum sRun)
        {
            try
            {
                switch (sRun)
                {
                    case SRunEnum.RunOrStop:
                        // Run and stop need the dongle check to pass. If it fails, the click is
                        // silently ignored and no message is shown.
                        if (this.ct_LicenseEvent())
                        {
                            if (ss != null)
                            {
                                ss.ONSystemRun();
                            }
                        }
                        break;
                    case SRunEnum.AutoManual:
                        if (ss != null)
                        {
                            ss.ONShowManual();
                        }
                        break;
                    case SRunEnum.BlueRestart:
                        if (ss != null)
                        {
                            ss.OnS_SystemRestart();
                        }
                        break;
                    case SRunEnum.BlueStart:
                        if (ss != null)
                        {
                            ss.ONS_Pause(true);
                        }
                        break;
                    case SRunEnum.BlueStop:
                        if (ss != null)
                        {
                            ss.ONS_Pause(false);
                        }
                        break;
                    default:
                    case SRunEnum.RedOrGreen:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Unlike most handlers here, an error is shown to the operator as the full
                // exception text, stack trace included, instead of being logged.
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// 工單刷新
        /// </summary>
        /// <param name="WorkOrderNo">工单号</param>
        /// <param name="Batch">批次</param>
        private void WorkOrderSechdule_Refresh(string WorkOrderNo, int Batch)
        {
        }

        /// <summary>
        /// 工單刷新
        /// </summary>
        private void WorkOrderSechdule_Refresh()
        {
            // Called from the UI thread through window events, from the startup and poll tasks,
            // and from the DR, Modbus and B_MainForm events, so it must work on any thread. Calls
            // from different threads can overlap. Each one clears and rewrites every row, so the
            // last call to reach the dispatcher decides what is shown.
            try
            {
                //检查数据库的连接状态
                if (!Common.Mtd.DatabaseConnectionOK)
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        new WMsgBox("ERROR", "Database connection failure").ShowDialog();
                    }));
                    return;
                }

                B_MainForm bll_MainForm = new B_MainForm();
                // The table must have WorkOrderNo, BatchNum, FormulaCode and OrderState columns. A
                // missing column throws inside the dispatcher block after the rows have been
                // cleared, so the schedule is left blank. A null table throws before the
                // dispatcher call and is logged by the outer catch.
                var dt = bll_MainForm.GetWorkOrderList();
                // At most six orders are shown, one per ucWoSchedule row in GWoSchedule. Extra
                // rows from the query are ignored.
                var k = dt.Rows.Count > 6 ? 6 : dt.Rows.Count;
                // The data is read on the calling thread, which may be a background task. Only the
                // UI update is marshalled to the dispatcher.
                this.GWoSchedule.Dispatcher.Invoke(new Action(() =>
                {
                    try
                    {
                        //先清空
                        for (int i = 0; i < this.GWoSchedule.Children.Count; i++)
                        {
                            // Every child of GWoSchedule is cast to ucWoSchedule, so the panel may
                            // hold only these controls, at least k of them, in display order.
                            // Clearing clears only the texts and not the colour, so a row blanked
                            // by a shorter list keeps its last colour.
                            var c = (AutoScale.UserControls.ucWoSchedule)this.GWoSchedule.Children[i];

                            c.C0Text = string.Empty;
                            c.C1Text = string.Empty;
                            c.C2Text = string.Empty;
                            c.C3Text = string.Empty;
                            // Each row is pushed to its control with BindData after its texts
                            // change, both when it is cleared and when it is filled.
                            c.BindData();
                        }

                        int length = 0;
                        for (int i = 0; i < k; i++)
                        {
                            var c = (AutoScale.UserControls.ucWoSchedule)this.GWoSchedule.Children[i];

                            // Rows are numbered from 1 in the order GetWorkOrderList returns them,
                            // so the query's first row shows as 1.
                            c.C0Text = (i + 1).ToString();

                            c.C1Text = dt.Rows[i]["WorkOrderNo"].ToString();
                            c.C2Text = dt.Rows[i]["BatchNum"].ToString();
                            c.C3Text = dt.Rows[i]["FormulaCode"].ToString();

                            // The work order number and the formula code are right-padded to the
                            // same length. Example: "WO12" and "F1" both become 4 characters.
                            length = c.C1Text.Length > c.C3Text.Length ? c.C1Text.Length : c.C3Text.Length;
                            c.C1Text = c.C1Text.PadRight(length, ' ');
                            c.C3Text = c.C3Text.PadRight(length, ' ');

                            // OrderState 3 means finished, 2 running and 1 waiting. Any other
                            // value keeps the row's previous colour.
                            switch (dt.Rows[i]["OrderState"].ToString())
                            {
                                case "3"://finish
                                    c.TbColor = AutoScale.UserControls.uc.WoScheduleColor.Finished;
                                    break;
                                case "2"://run,
                                    c.TbColor = UserControls.uc.WoScheduleColor.Running;
                                    break;
                                case "1"://wait
                                    c.TbColor = UserControls.uc.WoScheduleColor.Waiting;
                                    break;
                                default:
                                    break;
                            }

                            c.BindData();
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception partway through leaves earlier rows filled and later rows
                        // cleared. It is logged under WORKORDER, the same type the outer catch
                        // uses.
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.WORKORDER);
                    }
                }));

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.WORKORDER);
            }
        }

        /// <summary>
        /// Menu codes are matched as exact strings. The ?. calls make each machine action do
        /// nothing when ss was never created. FactoryParaConf and SystemConfig pass the current
        /// language and the word-code groups loaded from the device XML. UserLogin only refreshes
        /// FunBtn's status. OnMenuAfterMenuClick routes BaseWindow menu clicks here too.
        /// </summary>
        private void Menu1_AfterMenuClick(string MenuCode)
        {
            switch (MenuCode)
            {
                case "MaterialAndBucket":
                    ss?.GetMaterialTank();
                    break;

                case "FactoryParaConf":
                    ss?.ONS_ShowFactoryConfig(UserAuthority.Common.Mtd.Language, Business.Common.SystemClass.LoadDeviceXml.listWordCodeGroupModels);
                    break;
                case "BucketStock":
                    ss?.GetMaterialStock(false);
                    break; 
                case "UserLogin":
                    this.FunBtn.SetButtonStatus();
                    break;
                case "SystemConfig":
                    ss?.ONS_ShowSystemConfig(UserAuthority.Common.Mtd.Language, Business.Common.SystemClass.LoadDeviceXml.listWordCodeGroupModels);
                    break;

                default:
                    break;
            }
        }

        private void Menu1_ChangeLang(string MenuCode)
        {
        }

        /// <summary>
        /// A reset needs the operator's Yes and an existing ss, and is then filtered by btnRun's
        /// run state.
        /// </summary>
        private void FunBtn_ClickReset()
        {
            try
            {
                // The question and the caption come from the A0048 and A0049 resources, with a
                // question mark appended. FindResource throws when a key is missing, and the catch
                // only logs it, so no reset is sent in that case.
                if (MessageBox.Show(Application.Current.FindResource("A0048").ToString() + "?",
                        Application.Current.FindResource("A0049").ToString(), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    if (ss != null)
                    {
                        // A reset is sent in every state except RedOrGreen. The RedOrGreen state
                        // skips it even after the operator has confirmed.
                        switch (btnRun.RunState)
                        {
                            case SRunEnum.RunOrStop:
                            case SRunEnum.AutoManual:
                            case SRunEnum.BlueRestart:
                            case SRunEnum.BlueStart:
                            case SRunEnum.BlueStop:
                                this.ss.OnS_SystemRestart();
                                break;
                            default:
                            case SRunEnum.RedOrGreen:
                                break;
                        }
                    }
                }
                else
                    return;
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.WORKORDER);
            }
        }

        private void FunBtn_AutoManualMode()
        {
            // No confirmation or dongle check comes before the switch. Only btnRun's state picks
            // the argument passed to ONS_SystemAM.
            if (ss != null)
            {
                // RunOrStop turns manual mode off and AutoManual turns it on. Every other state
                // ignores the toggle.
                switch (btnRun.RunState)
                {
                    case SRunEnum.RunOrStop:
                        ss.ONS_SystemAM(false);
                        break;
                    case SRunEnum.AutoManual:
                        ss.ONS_SystemAM(true);
                        break;
                    case SRunEnum.BlueRestart:
                    case SRunEnum.BlueStart:
                    case SRunEnum.BlueStop:
                    default:
                    case SRunEnum.RedOrGreen:
                        break;
                }
            }
        }

        /// <summary>
        /// Work order actions from the function buttons. The button identity arrives as obj and is
        /// compared through ToString(), so only the strings WO_Switch and WO_Ending act. A null obj
        /// throws, and the catch logs it.
        /// </summary>
        private void FunBtn_FuntionButtonClick(object obj)
        {
            try
            {
                string wonumber = string.Empty;
                int batchnumber = 0;
                switch (obj.ToString())
                {
                    case "WO_Switch":
                        //检查是否可以跳转工单
                        B_MainForm bll_MainForm = new B_MainForm();
                        // The database check comes first, so no confirmation is asked when
                        // switching is not allowed.
                        if (!bll_MainForm.CanJumpOrderQueue())
                        {
                            new WMsgBox("ALARM", Application.Current.FindResource("A0044").ToString()).ShowDialog();
                            return;
                        }

                        // ss is dereferenced here without a null check. If Loaded failed before ss
                        // was created, this throws and the catch below only logs it.
                        wonumber = this.ss.CurrentWorkOrder.WorkOrderNo;
                        batchnumber = this.ss.CurrentWorkOrder.CurrentBatch;

                        // An empty or null order number stops here with the A0045 alarm, before
                        // any confirmation is asked.
                        if (string.IsNullOrEmpty(wonumber))
                        {
                            new WMsgBox("ALARM", Application.Current.FindResource("A0045").ToString()).ShowDialog();
                            return;
                        }

                        if (MessageBox.Show(Application.Current.FindResource("A0046") + "?", "", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                            return;

                        // The machine-side batch update happens before the local jump stored
                        // procedure, so the machine state is changed even if the SP fails
                        // afterwards.
                        ss.UpdateWorkOrderBatch(wonumber, batchnumber, false);

                        //执行本地SP
                        bll_MainForm.UpdateJumpState(wonumber);

                        // Switching does not call B_MainForm.RefreshWorkOrderList, unlike
                        // WO_Ending. The schedule changes only when another refresh path fires.
                        new WMsgBox("Message", Application.Current.FindResource("A0047").ToString()).ShowDialog();
                        break;

                    // Unlike WO_Switch, ending does not check CanJumpOrderQueue first. The only
                    // gates are a non-empty current order and the confirmation. The current order
                    // is read before the question, so the order shown and the order ended are the
                    // same.
                    case "WO_Ending":
                        //结束工单，结束的是CurrentWO，先取出来再询问
                        wonumber = this.ss.CurrentWorkOrder.WorkOrderNo;
                        batchnumber = this.ss.CurrentWorkOrder.CurrentBatch;

                        if (string.IsNullOrEmpty(wonumber))
                        {
                            new WMsgBox("ALARM", Application.Current.FindResource("A0045").ToString()).ShowDialog();
                            return;
                        }

                        if (MessageBox.Show(Application.Current.FindResource("A0046") + "?", "", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                            return;

                        // Only WorkOrderNo and TargetBatchNum are set on the model, and every
                        // other field keeps its default when passed to UpdateWorkOrder. If that
                        // update throws, the machine call and the shared refresh are skipped.
                        WorkOrderModel model = new WorkOrderModel();
                        model.WorkOrderNo = wonumber;
                        // Ending an order sets its target batch to the current batch. The stored
                        // order is then complete at the batch now running.
                        model.TargetBatchNum = batchnumber;

                        B_WorkOrder b_WorkOrder = new B_WorkOrder();
                        b_WorkOrder.UpdateWorkOrder(model);

                        // Same order and batch as in WO_Switch, but the last argument is true here
                        // and false there.
                        ss.UpdateWorkOrderBatch(wonumber, batchnumber, true);

                        // The shared refresh is raised after the database and the machine are
                        // updated, so other listeners see the ended order too.
                        B_MainForm.RefreshWorkOrderList();
                        new WMsgBox("Message", Application.Current.FindResource("A0047").ToString()).ShowDialog();
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unloading this window ends the whole application, which also stops the endless
            // background tasks started in Loaded.
            Application.Current.Shutdown();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Nothing is asked when ss is null. If an exception occurs before e.Cancel is set, the
            // catch only logs it and the window still closes.
            try
            {
                if (ss != null)
                {
                    // Closing is refused while the machine is ready, measuring or paused, so a
                    // batch cannot be left running without its screen.
                    if (ss.MachineRealTime.Ready || ss.MachineRealTime.Measurement || ss.MachineRealTime.Pause)
                    {
                        MessageBox.Show(Application.Current.FindResource("A0050").ToString());
                        e.Cancel = true;
                        return;
                    }

                    // A0051 with a question mark is the question and A0049 the caption. Any answer
                    // but Yes cancels the close and leaves the server connected.
                    MessageBoxResult r = MessageBox.Show(Application.Current.FindResource("A0051") + "?", Application.Current.FindResource("A0049").ToString(), MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (r != MessageBoxResult.Yes)
                    {
                        e.Cancel = true;
                        return;
                    }

                    // The server is disconnected only after the operator confirms. If ss is null
                    // the window closes without asking.
                    OPCSystemSetting.DisConnectServer();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);

            }
        }

        /// <summary>
        /// 单个配方的修改
        /// </summary>
        /// <param name="BucketNO"></param>
        /// <param name="WorkOrderNo"></param>
        private void ccTank_ccClick(string BucketNO, string WorkOrderNo, object obj)
        {
            try
            {
                // A blank bucket number or work order means a placeholder or empty tank, so
                // nothing opens. int.Parse throws on a non-numeric tank number, and that is only
                // logged.
                if (string.IsNullOrWhiteSpace(BucketNO)) return;
                // int.Parse accepts surrounding white space, so "07" and " 7" both open the dialog
                // for tank 7, while "T07" throws and is logged.
                var BucketNONum = int.Parse(BucketNO);
                if (string.IsNullOrWhiteSpace(WorkOrderNo)) return;

                if (ss == null) return;

                // The FinishUpdate lambda captures only WorkOrderNo, so UpdateWorkOrderParameter
                // gets the order and not the tank that was clicked. ShowDialog keeps the handler
                // on the stack until the dialog closes.
                frm_ModifyParameter frm_ModifyParameter = new frm_ModifyParameter(WorkOrderNo, BucketNONum);
                frm_ModifyParameter.FinishUpdate +=
                    new frm_ModifyParameter.ParamEventArgs(() =>
                    {
                        // After the dialog saves, the parameters are reloaded into the machine for
                        // that work order.
                        this.ss.UpdateWorkOrderParameter(WorkOrderNo);
                    });

                frm_ModifyParameter.ShowDialog();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }


        private void WindowRendered(object sender, EventArgs e)
        {
            try
            {
                // Skipped in the designer, so no login or database work runs there. Both delegates
                // are registered before MenuLoad and Login, so they are in place whenever Login
                // calls them.
                if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                {
                    UserAuthority.BLL.B_Api bll = new UserAuthority.BLL.B_Api();
                    // The same delegate handles both the auth check and the auth init, so button
                    // permissions are reapplied on every login.
                    bll.SetFormAuthCheckDelegentEvent(this.deleg1);
                    bll.SetFormAuthInitDelegentEvent(this.deleg1);

                    // Menus are loaded before Login and before GetMenu looks up M007 and M041. A
                    // menu GetMenu cannot find keeps its current visibility.
                    Menu1.MenuLoad();
                    bll.Login();

                    var FoolProofingMenu = bll.GetMenu("M007");
                    if (FoolProofingMenu != null)
                    {
                        // M007 and M041 are shown exclusively of each other. M007 appears with
                        // FoolProofing on and M041 with it off.
                        FoolProofingMenu.Visibility = Common.Mtd.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
                    }

                    var BucketStockFixedMenu = bll.GetMenu("M041");
                    if (BucketStockFixedMenu != null)
                    {
                        BucketStockFixedMenu.Visibility = Common.Mtd.FoolProofing ? Visibility.Collapsed : Visibility.Visible;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void deleg1(string[] p)
        {
            try
            {
                UserAuthority.BLL.B_Api bll = new UserAuthority.BLL.B_Api();

                // Example: rights with AuthNo " Reset " and "Finish" enable ImgReset and ImgEnd
                // and disable ImgChaDan. Matching trims each AuthNo and is case-sensitive. A null
                // list or a null AuthNo throws, and the empty catch swallows it.
                var authlist = bll.GetAuthByMenuNo("M037");

                if (this.opcSystemSetting != null)
                {
                    // The operator ID follows the user who is logged in now, so later writes carry
                    // the new user.
                    opcSystemSetting.OperatorID = UserAuthority.Common.Mtd.UserName;
                }


                // isVisible is reset to false before each search, so a right found for one button
                // never carries over to the next.
                bool isVisible = false;
                foreach (var item in authlist)
                {
                    if (item.AuthNo.Trim() == "Reset")
                    {
                        isVisible = true;
                        break;
                    }
                }

                // Reset, Switch and Finish under menu M037 each enable one function button. A
                // missing right disables that button, and any error leaves the buttons as they
                // were.
                FunBtn.ImgReset.IsEnabled = isVisible;

                isVisible = false;
                foreach (var item in authlist)
                {
                    if (item.AuthNo.Trim() == "Switch")
                    {
                        isVisible = true;
                        break;
                    }
                }

                FunBtn.ImgChaDan.IsEnabled = isVisible;

                isVisible = false;
                foreach (var item in authlist)
                {
                    if (item.AuthNo.Trim() == "Finish")
                    {
                        isVisible = true;
                        break;
                    }
                }

                // Buttons are set in the order Reset, Switch, Finish. An error in a later search
                // leaves the earlier buttons already changed and the later ones as they were.
                FunBtn.ImgEnd.IsEnabled = isVisible;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Passes the menu number and its rights list to BaseWindow's handler unchanged.
        /// </summary>
        private void MenuClickEvent(string pMenuNo, System.Collections.Generic.List<UserAuthority.Model.AuthModel> pListAuth)
        {
            base.OnMenuClickEvent(pMenuNo, pListAuth);
        }

        /// <summary>
        /// The menu language is switched first, then ss.ONL_ChangeLanguage runs. Without ss only
        /// the menu changes.
        /// </summary>
        protected override void OnChangeLanguage(string LanguageCode)
        {
            this.Menu1._changeLanguage(LanguageCode);
            if (ss != null)
            {
                ss.ONL_ChangeLanguage();
            }
        }

        /// <summary>
        /// Menu clicks routed through BaseWindow reach the same switch as Menu1's own
        /// AfterMenuClick.
        /// </summary>
        protected override void OnMenuAfterMenuClick(string MenuCode)
        {
            this.Menu1_AfterMenuClick(MenuCode);
        }


        private void SomeCommandAction(object sender, ExecutedRoutedEventArgs e)
        {
            // Commands are matched on their display Text, so the command must be a RoutedUICommand
            // whose Text is "F8". Any other text falls through and nothing happens.
            switch (((RoutedUICommand)e.Command).Text)
            {
                case "F8":
                    //打开人工扫描枪输入窗口
                    ManualBarcode uw = new ManualBarcode();
                    // ss is used without a null check. If Loaded failed, pressing F8 throws.
                    uw.manualBarcodeComplete = new ManualBarcode.ManualBarcodeComplete(ss.ManualQueryBarcode);
                    // ss.ManualQueryBarcode is passed in as the completion delegate, so the
                    // dialog's completion calls the machine object directly, and ShowDialog blocks
                    // until it closes.
                    uw.ShowDialog();
                    break;
            }
        }

        private void InitLoadBucket()
        {
            try
            {
                #region 加料筒

                #region 模式为：单行显示 1-24。两个磅秤各显示12个大桶

                // Used as the 1-based loop counter for both scales and reset to 1 before each
                // loop.
                int _ccTanksCount = 0;

                #region 第Ⅰ磅秤表头

                ccTank Bucket_First1 = new ccTank();
                // Header captions come from the TankNo, MaterialCode and MaterialStorage resources
                // through SetResourceReference, so they update if those resources are replaced at
                // runtime. Tank cells bind live data instead.
                Bucket_First1.SetResourceReference(ccTank.TankNoProperty, "TankNo");
                Bucket_First1.SetResourceReference(ccTank.MaterialNoProperty, "MaterialCode");
                Bucket_First1.SetResourceReference(ccTank.MaterialStockProperty, "MaterialStorage");

                Bucket_First1.OutsideCornerRadius = new CornerRadius(3, 3, 0, 3);
                // The header's right outer border is 0, so it meets the first tank column without
                // a double line.
                Bucket_First1.OutsideThickness = new Thickness(2, 2, 0, 2);

                Bucket_First1.InsideCornerRadius = new CornerRadius(1.5);
                Bucket_First1.InsideThickness = new Thickness(2, 2, 1, 2);

                Grid.SetColumn(Bucket_First1, 0);
                Grid.SetRow(Bucket_First1, 0);

                GridABucketBody.Children.Add(Bucket_First1);
                // Only the first header adds a column definition, so the header keeps one column
                // whether it has one row or two.
                GridABucketBody.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
                GridABucketBody.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });


                // Two buckets per vehicle stacks a second header row. The first header's bottom
                // border drops to 1 so both headers meet on a shared line.
                if (opcSystemSetting.EachScaleBucketNum == 2)
                {
                    Bucket_First1.OutsideThickness = new Thickness(2, 2, 0, 1);
                    ccTank Bucket_First2 = new ccTank();
                    Bucket_First2.SetResourceReference(ccTank.TankNoProperty, "TankNo");
                    Bucket_First2.SetResourceReference(ccTank.MaterialNoProperty, "MaterialCode");
                    Bucket_First2.SetResourceReference(ccTank.MaterialStockProperty, "MaterialStorage");
                    Bucket_First2.OutsideCornerRadius = new CornerRadius(3, 3, 0, 3);
                    Bucket_First2.OutsideThickness = new Thickness(2, 1, 0, 2);

                    Bucket_First2.InsideCornerRadius = new CornerRadius(1.5);
                    Bucket_First2.InsideThickness = new Thickness(2, 2, 1, 2);

                    Grid.SetColumn(Bucket_First2, 0);
                    Grid.SetRow(Bucket_First2, 1);

                    GridABucketBody.Children.Add(Bucket_First2);
                    GridABucketBody.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });

                    //修改为一车双桶后，高比值变大，增加高度
                    this.GridTWBody.RowDefinitions[0].Height = new GridLength(6, GridUnitType.Star);
                }

                #endregion

                #region 第Ⅱ磅秤表头
                ccTank Bucket_Second1 = new ccTank();
                Bucket_Second1.SetResourceReference(ccTank.TankNoProperty, "TankNo");
                Bucket_Second1.SetResourceReference(ccTank.MaterialNoProperty, "MaterialCode");
                Bucket_Second1.SetResourceReference(ccTank.MaterialStockProperty, "MaterialStorage");

                Bucket_Second1.OutsideCornerRadius = new CornerRadius(3, 3, 0, 3);
                Bucket_Second1.OutsideThickness = new Thickness(2, 2, 0, 2);
                Bucket_Second1.InsideCornerRadius = new CornerRadius(1.5);
                Bucket_Second1.InsideThickness = new Thickness(2, 2, 1, 2);
                // Scale II's cells get a yellow outer and blue inner brush. Scale I's cells set no
                // brushes and keep ccTank's own defaults, which is how the two scales differ on
                // screen.
                Bucket_Second1.OutsideBrush = new SolidColorBrush(Colors.Yellow);
                Bucket_Second1.InsideBrush = new SolidColorBrush(Colors.Blue);
                Grid.SetColumn(Bucket_Second1, 0);
                Grid.SetRow(Bucket_Second1, 0);

                GridTBucketBody.Children.Add(Bucket_Second1);
                GridTBucketBody.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
                GridTBucketBody.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

                if (opcSystemSetting.EachScaleBucketNum == 2)
                {
                    Bucket_Second1.OutsideThickness = new Thickness(2, 2, 0, 1);
                    ccTank Bucket_Second2 = new ccTank();
                    Bucket_Second2.SetResourceReference(ccTank.TankNoProperty, "TankNo");
                    Bucket_Second2.SetResourceReference(ccTank.MaterialNoProperty, "MaterialCode");
                    Bucket_Second2.SetResourceReference(ccTank.MaterialStockProperty, "MaterialStorage");
                    Bucket_Second2.OutsideCornerRadius = new CornerRadius(3, 3, 0, 3);
                    Bucket_Second2.OutsideThickness = new Thickness(2, 1, 0, 2);
                    Bucket_Second2.InsideCornerRadius = new CornerRadius(1.5);
                    Bucket_Second2.InsideThickness = new Thickness(2, 2, 1, 2);
                    Bucket_Second2.OutsideBrush = new SolidColorBrush(Colors.Yellow);
                    Bucket_Second2.InsideBrush = new SolidColorBrush(Colors.Blue);
                    Grid.SetColumn(Bucket_Second2, 0);
                    Grid.SetRow(Bucket_Second2, 1);

                    GridTBucketBody.Children.Add(Bucket_Second2);
                    GridTBucketBody.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });

                    //修改为一车双桶后，高比值变大，增加高度
                    this.GridTWBody.RowDefinitions[2].Height = new GridLength(6, GridUnitType.Star);
                }

                #endregion

                #region 设置每个磅的桶的数量，处理大桶数量设置在36个之内，但是本机台不足36大桶的情况,注释需要注意：从ScaleNum=6开始说明,Scale2Num还有6个bucket

                var cha = Business.Common.SystemClass.SysteSetting.ScaleNum - Business.Common.SystemClass.SysteSetting.Scale2Num;
                int firsttoscale = cha >= 0 ? 0 : Math.Abs(cha);//制造差值

                _ccTanksCount = 1;
                while (true)
                {
                    // The loop stops after column ScaleNum + firsttoscale, which equals the larger
                    // of ScaleNum and Scale2Num. With both at zero it adds nothing and only the
                    // header remains.
                    if (_ccTanksCount > Business.Common.SystemClass.SysteSetting.ScaleNum + firsttoscale) break;

                    GridABucketBody.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });


                    #region 上行大桶
                    ccTank BucketAbove = new ccTank();

                    // Inner tank columns have no left or right outer border. Only the last column
                    // gets a right border of 2, set in the end-of-row branches.
                    BucketAbove.OutsideCornerRadius = new CornerRadius(3, 3, 3, 3);
                    BucketAbove.OutsideThickness = new Thickness(0, 2, 0, 2);

                    BucketAbove.InsideCornerRadius = new CornerRadius(1.5);
                    BucketAbove.InsideThickness = new Thickness(1, 2, 1, 2);

                    //上行大桶的序号
                    var NoOdd = ((_ccTanksCount - 1) * opcSystemSetting.EachScaleBucketNum) + 1;

                    if (cha >= 0)
                    {
                        // The last real column is also the last column in this branch, so it
                        // closes the row with a right border.
                        if (_ccTanksCount == Business.Common.SystemClass.SysteSetting.ScaleNum)
                        {
                            BucketAbove.InsideThickness = new Thickness(1, 2, 2, 2);
                            BucketAbove.OutsideThickness = new Thickness(0, 2, 2, 2);
                        }

                        // ShowBucketLock reads SysteSetting.FoolProofing directly, the same
                        // setting copied into opcSystemSetting at load.
                        BucketAbove.ShowBucketLock = Business.Common.SystemClass.SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
                        BucketAbove.TankNo = (NoOdd).ToString();

                        // Only columns 1 to 24 are bound to the TankNotify_NO_xx properties of
                        // TanksRealTime. A higher column still shows its number but no live data.
                        if (ss != null && _ccTanksCount <= 24)
                        {
                            // The paths resolve against ss.TanksRealTime, GridABucketBody's
                            // DataContext. The 24 limit compares the column, not the tank number:
                            // with two buckets, column 13 binds TankNotify_NO_25 and
                            // TankNotify_NO_26.
                            BucketAbove.SetBinding(ccTank.LowLevelProperty, string.Format("TankNotify_NO_{0:00}.LowLevel", NoOdd));
                            BucketAbove.SetBinding(ccTank.MaterialNoProperty, string.Format("TankNotify_NO_{0:00}.MaterialNo", NoOdd));
                            BucketAbove.SetBinding(ccTank.MeasurementProperty, string.Format("TankNotify_NO_{0:00}.MeasuringFlag", NoOdd));
                            BucketAbove.SetBinding(ccTank.BucketUnLockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoLock", NoOdd));
                            BucketAbove.SetBinding(ccTank.MaterialStockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoStock", NoOdd));
                            BucketAbove.SetBinding(ccTank.BucketTypeProperty, string.Format("TankNotify_NO_{0:00}.BucketType", NoOdd));
                            BucketAbove.SetBinding(ccTank.WorkOrderNOProperty, string.Format("TankNotify_NO_{0:00}.WorkOrderNO", NoOdd));
                        }

                        // Only numbered tanks get the click handler, so blank padding cells never
                        // reach ccTank_ccClick.
                        BucketAbove.ccClick += new ccTank.OnClickEventArgs(this.ccTank_ccClick);
                    }
                    else
                    {
                        // Here scale II is longer, so columns up to ScaleNum are real tanks and
                        // the rest are blank padding.
                        if (_ccTanksCount <= Business.Common.SystemClass.SysteSetting.ScaleNum)
                        {
                            BucketAbove.ShowBucketLock = Business.Common.SystemClass.SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
                            BucketAbove.TankNo = (NoOdd).ToString();

                            if (ss != null && _ccTanksCount <= 24)
                            {
                                BucketAbove.SetBinding(ccTank.LowLevelProperty, string.Format("TankNotify_NO_{0:00}.LowLevel", NoOdd));
                                BucketAbove.SetBinding(ccTank.MaterialNoProperty, string.Format("TankNotify_NO_{0:00}.MaterialNo", NoOdd));
                                BucketAbove.SetBinding(ccTank.MeasurementProperty, string.Format("TankNotify_NO_{0:00}.MeasuringFlag", NoOdd));
                                BucketAbove.SetBinding(ccTank.BucketUnLockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoLock", NoOdd));
                                BucketAbove.SetBinding(ccTank.MaterialStockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoStock", NoOdd));
                                BucketAbove.SetBinding(ccTank.BucketTypeProperty, string.Format("TankNotify_NO_{0:00}.BucketType", NoOdd));
                                BucketAbove.SetBinding(ccTank.WorkOrderNOProperty, string.Format("TankNotify_NO_{0:00}.WorkOrderNO", NoOdd));
                            }

                            BucketAbove.ccClick += new ccTank.OnClickEventArgs(this.ccTank_ccClick);
                        }
                        else
                        {
                            // A blank column gets no TankNo, binding or click handler. Only the
                            // very last blank column gets a right border to close the row.
                            if (_ccTanksCount == Business.Common.SystemClass.SysteSetting.ScaleNum + firsttoscale)
                            {
                                BucketAbove.InsideThickness = new Thickness(1, 2, 2, 2);
                                BucketAbove.OutsideThickness = new Thickness(0, 2, 2, 2);
                            }
                        }
                    }

                    // Column 0 holds the header cell, so tank columns start at 1 and match
                    // _ccTanksCount.
                    Grid.SetColumn(BucketAbove, _ccTanksCount);
                    Grid.SetRow(BucketAbove, 0);
                    GridABucketBody.Children.Add(BucketAbove);
                    #endregion

                    #region 下行大桶
                    // The lower row exists only with two buckets per column. With one bucket the
                    // grid has a single row, and the upper cell keeps the borders set above.
                    if (opcSystemSetting.EachScaleBucketNum == 2)
                    {
                        ccTank BucketBelow = new ccTank();

                        BucketBelow.OutsideCornerRadius = new CornerRadius(3, 3, 3, 3);
                        // In two-bucket mode the upper tank's bottom border is thinned to 1 so the
                        // two stacked cells share a 2-unit line. The end-of-row branches below
                        // override this again for the last column.
                        BucketAbove.OutsideThickness = new Thickness(0, 2, 0, 1); //一车双桶时，上行大桶的下轮廓线变细
                        BucketBelow.OutsideThickness = new Thickness(0, 1, 0, 2);

                        BucketBelow.InsideCornerRadius = new CornerRadius(1.5);
                        BucketBelow.InsideThickness = new Thickness(1, 2, 1, 2);

                        var NoEven = ((_ccTanksCount - 1) * opcSystemSetting.EachScaleBucketNum) + 2;

                        // NoEven is NoOdd plus one, so column 1 holds tanks 1 and 2 and column 12
                        // holds tanks 23 and 24. The end-of-row cases set the right border on both
                        // cells again, because the thinning above replaced the upper cell's
                        // border.
                        if (cha >= 0)
                        {
                            if (_ccTanksCount == Business.Common.SystemClass.SysteSetting.ScaleNum)
                            {
                                BucketBelow.InsideThickness = new Thickness(1, 2, 2, 2);
                                BucketAbove.OutsideThickness = new Thickness(0, 2, 2, 1);
                                BucketBelow.OutsideThickness = new Thickness(0, 1, 2, 2);
                            }

                            BucketBelow.ShowBucketLock = Business.Common.SystemClass.SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
                            BucketBelow.TankNo = (NoEven).ToString();

                            // Same column-based 24 limit as the upper cell, applied to the even
                            // tank number.
                            if (ss != null && _ccTanksCount <= 24)
                            {
                                BucketBelow.SetBinding(ccTank.LowLevelProperty, string.Format("TankNotify_NO_{0:00}.LowLevel", NoEven));
                                BucketBelow.SetBinding(ccTank.MaterialNoProperty, string.Format("TankNotify_NO_{0:00}.MaterialNo", NoEven));
                                BucketBelow.SetBinding(ccTank.MeasurementProperty, string.Format("TankNotify_NO_{0:00}.MeasuringFlag", NoEven));
                                BucketBelow.SetBinding(ccTank.BucketUnLockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoLock", NoEven));
                                BucketBelow.SetBinding(ccTank.MaterialStockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoStock", NoEven));
                                BucketBelow.SetBinding(ccTank.BucketTypeProperty, string.Format("TankNotify_NO_{0:00}.BucketType", NoEven));
                                BucketBelow.SetBinding(ccTank.WorkOrderNOProperty, string.Format("TankNotify_NO_{0:00}.WorkOrderNO", NoEven));
                            }

                            BucketBelow.ccClick += new ccTank.OnClickEventArgs(this.ccTank_ccClick);
                        }
                        else
                        {
                            if (_ccTanksCount <= Business.Common.SystemClass.SysteSetting.ScaleNum)
                            {
                                BucketBelow.ShowBucketLock = Business.Common.SystemClass.SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
                                BucketBelow.TankNo = (NoEven).ToString();

                                if (ss != null && _ccTanksCount <= 24)
                                {
                                    BucketBelow.SetBinding(ccTank.LowLevelProperty, string.Format("TankNotify_NO_{0:00}.LowLevel", NoEven));
                                    BucketBelow.SetBinding(ccTank.MaterialNoProperty, string.Format("TankNotify_NO_{0:00}.MaterialNo", NoEven));
                                    BucketBelow.SetBinding(ccTank.MeasurementProperty, string.Format("TankNotify_NO_{0:00}.MeasuringFlag", NoEven));
                                    BucketBelow.SetBinding(ccTank.BucketUnLockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoLock", NoEven));
                                    BucketBelow.SetBinding(ccTank.MaterialStockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoStock", NoEven));
                                    BucketBelow.SetBinding(ccTank.BucketTypeProperty, string.Format("TankNotify_NO_{0:00}.BucketType", NoEven));
                                    BucketBelow.SetBinding(ccTank.WorkOrderNOProperty, string.Format("TankNotify_NO_{0:00}.WorkOrderNO", NoEven));
                                }

                                BucketBelow.ccClick += new ccTank.OnClickEventArgs(this.ccTank_ccClick);
                            }
                            else if (_ccTanksCount == Business.Common.SystemClass.SysteSetting.ScaleNum + firsttoscale)
                            {
                                // Last blank column: both cells get the right border, and the
                                // upper cell keeps its thin bottom line.
                                BucketBelow.InsideThickness = new Thickness(1, 2, 2, 2);
                                BucketAbove.OutsideThickness = new Thickness(0, 2, 2, 1);
                                BucketBelow.OutsideThickness = new Thickness(0, 1, 2, 2);
                            }

                        }

                        Grid.SetColumn(BucketBelow, _ccTanksCount);
                        Grid.SetRow(BucketBelow, 1);
                        GridABucketBody.Children.Add(BucketBelow);
                    }
                    #endregion

                    _ccTanksCount += 1;

                }

                var dirValue = cha < 0 ? 0 : Math.Abs(cha);
                _ccTanksCount = 1;


                while (true)
                {
                    if (_ccTanksCount > Business.Common.SystemClass.SysteSetting.Scale2Num + dirValue) break;

                    //新增列头
                    GridTBucketBody.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

                    #region 上行大桶
                    // Built like scale I's cells, but with the scale II brushes and tank numbers
                    // shifted past scale I.
                    ccTank BucketAbove = new ccTank();

                    BucketAbove.OutsideCornerRadius = new CornerRadius(3, 3, 3, 3);
                    BucketAbove.OutsideThickness = new Thickness(0, 2, 0, 2);

                    BucketAbove.InsideCornerRadius = new CornerRadius(1.5);
                    BucketAbove.InsideThickness = new Thickness(1, 2, 1, 2);
                    BucketAbove.OutsideBrush = new SolidColorBrush(Colors.Yellow);
                    BucketAbove.InsideBrush = new SolidColorBrush(Colors.Blue);

                    // Scale II numbering continues after the last tank of scale I. The offset is
                    // ScaleNum times EachScaleBucketNum, plus the row position. Example: ScaleNum
                    // 12 with two buckets means column 1 of scale II shows tanks 25 and 26.
                    var NoOdd = ((_ccTanksCount - 1) * opcSystemSetting.EachScaleBucketNum) + (1 + Business.Common.SystemClass.SysteSetting.ScaleNum * opcSystemSetting.EachScaleBucketNum);
                    if (cha <= 0)
                    {
                        if (_ccTanksCount == Business.Common.SystemClass.SysteSetting.Scale2Num)
                        {
                            BucketAbove.InsideThickness = new Thickness(1, 2, 2, 2);
                            BucketAbove.OutsideThickness = new Thickness(0, 2, 2, 2);
                        }

                        BucketAbove.ShowBucketLock = Business.Common.SystemClass.SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
                        BucketAbove.TankNo = (NoOdd).ToString();

                        // Bindings are only made while the running column count is at most 24.
                        // Columns past that keep a tank number and a click handler, but their
                        // level, stock and lock fields stay unbound. The binding path is
                        // zero-padded to two digits, for example TankNotify_NO_05.
                        if (ss != null && _ccTanksCount + Business.Common.SystemClass.SysteSetting.ScaleNum <= 24)
                        {
                            // Example: ScaleNum 12 with one bucket binds scale II columns 1 to 12
                            // to TankNotify_NO_13 to TankNotify_NO_24. With ScaleNum 20, only
                            // columns 1 to 4 get bindings.
                            BucketAbove.SetBinding(ccTank.LowLevelProperty, string.Format("TankNotify_NO_{0:00}.LowLevel", NoOdd));
                            BucketAbove.SetBinding(ccTank.MaterialNoProperty, string.Format("TankNotify_NO_{0:00}.MaterialNo", NoOdd));
                            BucketAbove.SetBinding(ccTank.MeasurementProperty, string.Format("TankNotify_NO_{0:00}.MeasuringFlag", NoOdd));
                            BucketAbove.SetBinding(ccTank.BucketUnLockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoLock", NoOdd));
                            BucketAbove.SetBinding(ccTank.MaterialStockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoStock", NoOdd));
                            BucketAbove.SetBinding(ccTank.BucketTypeProperty, string.Format("TankNotify_NO_{0:00}.BucketType", NoOdd));
                            BucketAbove.SetBinding(ccTank.WorkOrderNOProperty, string.Format("TankNotify_NO_{0:00}.WorkOrderNO", NoOdd));
                        }

                        BucketAbove.ccClick += new ccTank.OnClickEventArgs(this.ccTank_ccClick);
                    }
                    else
                    {
                        if (_ccTanksCount <= Business.Common.SystemClass.SysteSetting.Scale2Num)
                        {
                            BucketAbove.ShowBucketLock = Business.Common.SystemClass.SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
                            BucketAbove.TankNo = (NoOdd).ToString();

                            if (ss != null && _ccTanksCount + Business.Common.SystemClass.SysteSetting.ScaleNum <= 24)
                            {
                                BucketAbove.SetBinding(ccTank.LowLevelProperty, string.Format("TankNotify_NO_{0:00}.LowLevel", NoOdd));
                                BucketAbove.SetBinding(ccTank.MaterialNoProperty, string.Format("TankNotify_NO_{0:00}.MaterialNo", NoOdd));
                                BucketAbove.SetBinding(ccTank.MeasurementProperty, string.Format("TankNotify_NO_{0:00}.MeasuringFlag", NoOdd));
                                BucketAbove.SetBinding(ccTank.BucketUnLockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoLock", NoOdd));
                                BucketAbove.SetBinding(ccTank.MaterialStockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoStock", NoOdd));
                                BucketAbove.SetBinding(ccTank.BucketTypeProperty, string.Format("TankNotify_NO_{0:00}.BucketType", NoOdd));
                                BucketAbove.SetBinding(ccTank.WorkOrderNOProperty, string.Format("TankNotify_NO_{0:00}.WorkOrderNO", NoOdd));
                            }

                            BucketAbove.ccClick += new ccTank.OnClickEventArgs(this.ccTank_ccClick);
                        }
                        else
                        {
                            // Closing right border for the last blank column of scale II.
                            if (_ccTanksCount == Business.Common.SystemClass.SysteSetting.Scale2Num + dirValue)
                            {
                                BucketAbove.InsideThickness = new Thickness(1, 2, 2, 2);
                                BucketAbove.OutsideThickness = new Thickness(0, 2, 2, 2);
                            }
                        }
                    }

                    Grid.SetColumn(BucketAbove, _ccTanksCount);
                    Grid.SetRow(BucketAbove, 0);
                    GridTBucketBody.Children.Add(BucketAbove);
                    #endregion

                    #region 下行大桶
                    if (opcSystemSetting.EachScaleBucketNum == 2)
                    {
                        ccTank BucketBelow = new ccTank();

                        BucketBelow.OutsideCornerRadius = new CornerRadius(3, 3, 3, 3);
                        BucketAbove.OutsideThickness = new Thickness(0, 2, 0, 1); //一车双桶时，上行大桶的下轮廓线变细
                        BucketBelow.OutsideThickness = new Thickness(0, 1, 0, 2);
                        BucketBelow.InsideCornerRadius = new CornerRadius(1.5);
                        BucketBelow.InsideThickness = new Thickness(1, 2, 1, 2);
                        BucketBelow.OutsideBrush = new SolidColorBrush(Colors.Yellow);
                        BucketBelow.InsideBrush = new SolidColorBrush(Colors.Blue);

                        var NoEven = ((_ccTanksCount - 1) * opcSystemSetting.EachScaleBucketNum) + 2 + Business.Common.SystemClass.SysteSetting.ScaleNum * opcSystemSetting.EachScaleBucketNum;

                        if (cha <= 0)
                        {
                            if (_ccTanksCount == Business.Common.SystemClass.SysteSetting.Scale2Num)
                            {
                                BucketBelow.InsideThickness = new Thickness(1, 2, 2, 2);
                                BucketAbove.OutsideThickness = new Thickness(0, 2, 2, 1);
                                BucketBelow.OutsideThickness = new Thickness(0, 1, 2, 2);
                            }

                            BucketBelow.ShowBucketLock = Business.Common.SystemClass.SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
                            BucketBelow.TankNo = (NoEven).ToString();

                            if (ss != null && _ccTanksCount + Business.Common.SystemClass.SysteSetting.ScaleNum <= 24)
                            {
                                // The limit still adds the column to ScaleNum and ignores NoEven,
                                // so ScaleNum 12 with two buckets lets column 12 bind
                                // TankNotify_NO_47 and TankNotify_NO_48.
                                BucketBelow.SetBinding(ccTank.LowLevelProperty, string.Format("TankNotify_NO_{0:00}.LowLevel", NoEven));
                                BucketBelow.SetBinding(ccTank.MaterialNoProperty, string.Format("TankNotify_NO_{0:00}.MaterialNo", NoEven));
                                BucketBelow.SetBinding(ccTank.MeasurementProperty, string.Format("TankNotify_NO_{0:00}.MeasuringFlag", NoEven));
                                BucketBelow.SetBinding(ccTank.BucketUnLockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoLock", NoEven));
                                BucketBelow.SetBinding(ccTank.MaterialStockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoStock", NoEven));
                                BucketBelow.SetBinding(ccTank.BucketTypeProperty, string.Format("TankNotify_NO_{0:00}.BucketType", NoEven));
                                BucketBelow.SetBinding(ccTank.WorkOrderNOProperty, string.Format("TankNotify_NO_{0:00}.WorkOrderNO", NoEven));
                            }

                            BucketBelow.ccClick += new ccTank.OnClickEventArgs(this.ccTank_ccClick);
                        }
                        else
                        {
                            if (_ccTanksCount <= Business.Common.SystemClass.SysteSetting.Scale2Num)
                            {
                                BucketBelow.ShowBucketLock = Business.Common.SystemClass.SysteSetting.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
                                BucketBelow.TankNo = (NoEven).ToString();

                                if (ss != null && _ccTanksCount + Business.Common.SystemClass.SysteSetting.ScaleNum <= 24)
                                {
                                    BucketBelow.SetBinding(ccTank.LowLevelProperty, string.Format("TankNotify_NO_{0:00}.LowLevel", NoEven));
                                    BucketBelow.SetBinding(ccTank.MaterialNoProperty, string.Format("TankNotify_NO_{0:00}.MaterialNo", NoEven));
                                    BucketBelow.SetBinding(ccTank.MeasurementProperty, string.Format("TankNotify_NO_{0:00}.MeasuringFlag", NoEven));
                                    BucketBelow.SetBinding(ccTank.BucketUnLockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoLock", NoEven));
                                    BucketBelow.SetBinding(ccTank.MaterialStockProperty, string.Format("TankNotify_NO_{0:00}.BucketNoStock", NoEven));
                                    BucketBelow.SetBinding(ccTank.BucketTypeProperty, string.Format("TankNotify_NO_{0:00}.BucketType", NoEven));
                                    BucketBelow.SetBinding(ccTank.WorkOrderNOProperty, string.Format("TankNotify_NO_{0:00}.WorkOrderNO", NoEven));
                                }

                                BucketBelow.ccClick += new ccTank.OnClickEventArgs(this.ccTank_ccClick);
                            }
                            else if (_ccTanksCount == Business.Common.SystemClass.SysteSetting.Scale2Num + dirValue)
                            {
                                BucketBelow.InsideThickness = new Thickness(1, 2, 2, 2);
                                BucketAbove.OutsideThickness = new Thickness(0, 2, 2, 1);
                                BucketBelow.OutsideThickness = new Thickness(0, 1, 2, 2);
                            }
                        }

                        Grid.SetColumn(BucketBelow, _ccTanksCount);
                        Grid.SetRow(BucketBelow, 1);
                        GridTBucketBody.Children.Add(BucketBelow);
                    }
                    #endregion

                    _ccTanksCount += 1;

                }



                #endregion

                #endregion

                #endregion
            }
            catch (Exception ex)
            {
                // A failure leaves the cells added so far in place, and Loaded goes on to
                // InitLoadWoBatch.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);

            }
        }

        private void InitLoadWoBatch()
        {
            try
            {
                #region 工单批次

                #region 模式为：一行显示。两个磅秤上面各行一个工单批次；下面统一显示

                #region 第Ⅰ磅秤表头

                ccWoBatch WoBatch_First1 = new ccWoBatch();

                // Scale I's header shows resource captions only and binds no data.
                WoBatch_First1.SetResourceReference(ccWoBatch.SettingValueProperty, "SettingValue");
                WoBatch_First1.SetResourceReference(ccWoBatch.ScaleRealValueProperty, "RealTimeValue");

                WoBatch_First1.SetResourceReference(ccWoBatch.WorkOrderNoProperty, "WorkOrder");
                WoBatch_First1.SetResourceReference(ccWoBatch.BatchProperty, "ExecutingBatch");
                WoBatch_First1.SetResourceReference(ccWoBatch.SetTotalValueProperty, "SettingTotalValue");
                WoBatch_First1.SetResourceReference(ccWoBatch.ActualTotalValueProperty, "ActualTotalValue");

                WoBatch_First1.OutsideCornerRadius = new CornerRadius(3, 3, 0, 3);
                WoBatch_First1.OutsideThickness = new Thickness(2, 2, 0, 2);

                WoBatch_First1.InsideCornerRadius = new CornerRadius(1.5);
                WoBatch_First1.InsideThickness = new Thickness(2, 2, 1, 2);

                Grid.SetColumn(WoBatch_First1, 0);
                Grid.SetRow(WoBatch_First1, 0);

                GridAWoBatchBody.Children.Add(WoBatch_First1);
                GridAWoBatchBody.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
                #endregion

                #region 第Ⅱ磅秤表头
                ccWoBatch WoBatch_Second1 = new ccWoBatch();

                WoBatch_Second1.OutsideCornerRadius = new CornerRadius(3, 3, 0, 3);
                WoBatch_Second1.OutsideThickness = new Thickness(2, 2, 0, 2);
                WoBatch_Second1.InsideCornerRadius = new CornerRadius(1.5);
                WoBatch_Second1.InsideThickness = new Thickness(2, 2, 1, 2);

                WoBatch_Second1.OutsideBrush = new SolidColorBrush(Colors.Yellow);
                WoBatch_Second1.InsideBrush = new SolidColorBrush(Colors.Blue);
                // Unlike scale I's header, this one sets EmptyScale and gets live bindings instead
                // of resource captions.
                WoBatch_Second1.EmptyScale = true;

                // Scale II's header cell shows two batches, at WoBatchNotify indices ScaleNum+1
                // and ScaleNum+2. Example: ScaleNum 12 binds 13 and 14.
                var firstIndex = Business.Common.SystemClass.SysteSetting.ScaleNum + 1;
                WoBatch_Second1.SetBinding(ccWoBatch.WorkOrderNo2Property, string.Format("WoBatchNotify_NO_{0:00}.WorkOrderNo", firstIndex));
                WoBatch_Second1.SetBinding(ccWoBatch.BatchProperty, string.Format("WoBatchNotify_NO_{0:00}.Batch", firstIndex));
                WoBatch_Second1.SetBinding(ccWoBatch.SetTotalValueProperty, string.Format("WoBatchNotify_NO_{0:00}.SetTotalValue", firstIndex));
                WoBatch_Second1.SetBinding(ccWoBatch.ActualTotalValueProperty, string.Format("WoBatchNotify_NO_{0:00}.ActualTotalValue", firstIndex));
                WoBatch_Second1.SetBinding(ccWoBatch.BatchAlarmProperty, string.Format("WoBatchNotify_NO_{0:00}.BatchAlarm", firstIndex));

                var secondIndex = Business.Common.SystemClass.SysteSetting.ScaleNum + 2;
                WoBatch_Second1.SetBinding(ccWoBatch.WorkOrderNo3Property, string.Format("WoBatchNotify_NO_{0:00}.WorkOrderNo", secondIndex));
                WoBatch_Second1.SetBinding(ccWoBatch.Batch2Property, string.Format("WoBatchNotify_NO_{0:00}.Batch", secondIndex));
                WoBatch_Second1.SetBinding(ccWoBatch.SetTotalValue2Property, string.Format("WoBatchNotify_NO_{0:00}.SetTotalValue", secondIndex));
                WoBatch_Second1.SetBinding(ccWoBatch.ActualTotalValue2Property, string.Format("WoBatchNotify_NO_{0:00}.ActualTotalValue", secondIndex));
                WoBatch_Second1.SetBinding(ccWoBatch.BatchAlarm2Property, string.Format("WoBatchNotify_NO_{0:00}.BatchAlarm", secondIndex));

                Grid.SetColumn(WoBatch_Second1, 0);
                Grid.SetRow(WoBatch_Second1, 0);

                GridTWoBatchBody.Children.Add(WoBatch_Second1);
                GridTWoBatchBody.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

                #endregion

                #region 设置每个磅的桶的数量，处理大桶数量设置在36个之内，但是本机台不足36大桶的情况,注释需要注意：从ScaleNum=6开始说明,Scale2Num还有6个bucket

                // Same padding rule as InitLoadBucket, so each batch grid gets the same column
                // count as its tank grid.
                var cha = Business.Common.SystemClass.SysteSetting.ScaleNum - Business.Common.SystemClass.SysteSetting.Scale2Num;
                var firsttoscale = cha >= 0 ? 0 : Math.Abs(cha);//制造差值

                int _ccTanksCount = 1;
                while (true)
                {
                    if (_ccTanksCount > Business.Common.SystemClass.SysteSetting.ScaleNum + firsttoscale) break;

                    GridAWoBatchBody.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

                    ccWoBatch coBatch_01 = new ccWoBatch();

                    coBatch_01.OutsideCornerRadius = new CornerRadius(3, 3, 3, 3);
                    coBatch_01.OutsideThickness = new Thickness(0, 2, 0, 2);

                    coBatch_01.InsideCornerRadius = new CornerRadius(1.5);
                    coBatch_01.InsideThickness = new Thickness(1, 2, 1, 2);

                    if (cha >= 0)
                    {
                        if (_ccTanksCount == Business.Common.SystemClass.SysteSetting.ScaleNum)
                        {
                            coBatch_01.InsideThickness = new Thickness(1, 2, 2, 2);
                            coBatch_01.OutsideThickness = new Thickness(0, 2, 2, 2);
                        }

                        coBatch_01.SetBinding(ccWoBatch.WorkOrderNoProperty, string.Format("WoBatchNotify_NO_{0:00}.WorkOrderNo", _ccTanksCount));
                        coBatch_01.SetBinding(ccWoBatch.BatchProperty, string.Format("WoBatchNotify_NO_{0:00}.Batch", _ccTanksCount));
                        coBatch_01.SetBinding(ccWoBatch.SetTotalValueProperty, string.Format("WoBatchNotify_NO_{0:00}.SetTotalValue", _ccTanksCount));
                        coBatch_01.SetBinding(ccWoBatch.ActualTotalValueProperty, string.Format("WoBatchNotify_NO_{0:00}.ActualTotalValue", _ccTanksCount));
                        coBatch_01.SetBinding(ccWoBatch.ScaleRealValueProperty, string.Format("WoBatchNotify_NO_{0:00}.ScaleRealValue", _ccTanksCount));
                        coBatch_01.SetBinding(ccWoBatch.SettingValueProperty, string.Format("WoBatchNotify_NO_{0:00}.SetValue", _ccTanksCount));
                        coBatch_01.SetBinding(ccWoBatch.BatchAlarmProperty, string.Format("WoBatchNotify_NO_{0:00}.BatchAlarm", _ccTanksCount));
                    }
                    else
                    {
                        if (_ccTanksCount <= Business.Common.SystemClass.SysteSetting.ScaleNum)
                        {
                            coBatch_01.SetBinding(ccWoBatch.WorkOrderNoProperty, string.Format("WoBatchNotify_NO_{0:00}.WorkOrderNo", _ccTanksCount));
                            coBatch_01.SetBinding(ccWoBatch.BatchProperty, string.Format("WoBatchNotify_NO_{0:00}.Batch", _ccTanksCount));
                            coBatch_01.SetBinding(ccWoBatch.SetTotalValueProperty, string.Format("WoBatchNotify_NO_{0:00}.SetTotalValue", _ccTanksCount));
                            coBatch_01.SetBinding(ccWoBatch.ActualTotalValueProperty, string.Format("WoBatchNotify_NO_{0:00}.ActualTotalValue", _ccTanksCount));
                            coBatch_01.SetBinding(ccWoBatch.ScaleRealValueProperty, string.Format("WoBatchNotify_NO_{0:00}.ScaleRealValue", _ccTanksCount));
                            coBatch_01.SetBinding(ccWoBatch.SettingValueProperty, string.Format("WoBatchNotify_NO_{0:00}.SetValue", _ccTanksCount));
                            coBatch_01.SetBinding(ccWoBatch.BatchAlarmProperty, string.Format("WoBatchNotify_NO_{0:00}.BatchAlarm", _ccTanksCount));
                        }
                        else
                        {
                            if (_ccTanksCount == Business.Common.SystemClass.SysteSetting.ScaleNum + firsttoscale)
                            {
                                // Blank batch cells get no bindings, and the last one closes the
                                // row with a right border.
                                coBatch_01.InsideThickness = new Thickness(1, 2, 2, 2);
                                coBatch_01.OutsideThickness = new Thickness(0, 2, 2, 2);
                            }
                        }
                    }
                    Grid.SetColumn(coBatch_01, _ccTanksCount);
                    Grid.SetRow(coBatch_01, 0);
                    GridAWoBatchBody.Children.Add(coBatch_01);

                    _ccTanksCount += 1;
                }

                var dirValue = cha < 0 ? 0 : Math.Abs(cha);
                // An offset of 2 skips ScaleNum+1 and ScaleNum+2, which the scale II header binds.
                // Example: ScaleNum 10 and Scale2Num 12 bind columns 1 to 12 to indices 13 to 24.
                int offset = 2;
                _ccTanksCount = 1;
                while (true)
                {
                    if (_ccTanksCount > Business.Common.SystemClass.SysteSetting.Scale2Num + dirValue) break;

                    GridTWoBatchBody.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
                    ccWoBatch coBatch_01 = new ccWoBatch();

                    coBatch_01.OutsideCornerRadius = new CornerRadius(3, 3, 3, 3);
                    coBatch_01.OutsideThickness = new Thickness(0, 2, 0, 2);

                    coBatch_01.InsideCornerRadius = new CornerRadius(1.5);
                    coBatch_01.InsideThickness = new Thickness(1, 2, 1, 2);

                    coBatch_01.OutsideBrush = new SolidColorBrush(Colors.Yellow);
                    coBatch_01.InsideBrush = new SolidColorBrush(Colors.Blue);

                    // The scale II cells skip the two header indices, so offset is 2. Example:
                    // ScaleNum 12 puts column 1 at index 15. Indices above 36 stay unbound.
                    var batchIndex = _ccTanksCount + Business.Common.SystemClass.SysteSetting.ScaleNum + offset;

                    if (cha <= 0)
                    {
                        if (_ccTanksCount == Business.Common.SystemClass.SysteSetting.Scale2Num)
                        {
                            coBatch_01.InsideThickness = new Thickness(1, 2, 2, 2);
                            coBatch_01.OutsideThickness = new Thickness(0, 2, 2, 2);
                        }

                        if (batchIndex <= 36)
                        {
                            // Example: ScaleNum 18 and Scale2Num 18 give column 16 index 36, the
                            // last index bound. Columns 17 and 18 keep their frames but show no
                            // data.
                            coBatch_01.SetBinding(ccWoBatch.WorkOrderNoProperty, string.Format("WoBatchNotify_NO_{0:00}.WorkOrderNo", batchIndex));
                            coBatch_01.SetBinding(ccWoBatch.BatchProperty, string.Format("WoBatchNotify_NO_{0:00}.Batch", batchIndex));
                            coBatch_01.SetBinding(ccWoBatch.SetTotalValueProperty, string.Format("WoBatchNotify_NO_{0:00}.SetTotalValue", batchIndex));
                            coBatch_01.SetBinding(ccWoBatch.ActualTotalValueProperty, string.Format("WoBatchNotify_NO_{0:00}.ActualTotalValue", batchIndex));
                            coBatch_01.SetBinding(ccWoBatch.ScaleRealValueProperty, string.Format("WoBatchNotify_NO_{0:00}.ScaleRealValue", batchIndex));
                            coBatch_01.SetBinding(ccWoBatch.SettingValueProperty, string.Format("WoBatchNotify_NO_{0:00}.SetValue", batchIndex));
                            coBatch_01.SetBinding(ccWoBatch.BatchAlarmProperty, string.Format("WoBatchNotify_NO_{0:00}.BatchAlarm", batchIndex));
                        }
                    }
                    else
                    {
                        if (_ccTanksCount <= Business.Common.SystemClass.SysteSetting.Scale2Num)
                        {
                            if (batchIndex <= 36)
                            {
                                coBatch_01.SetBinding(ccWoBatch.WorkOrderNoProperty, string.Format("WoBatchNotify_NO_{0:00}.WorkOrderNo", batchIndex));
                                coBatch_01.SetBinding(ccWoBatch.BatchProperty, string.Format("WoBatchNotify_NO_{0:00}.Batch", batchIndex));
                                coBatch_01.SetBinding(ccWoBatch.SetTotalValueProperty, string.Format("WoBatchNotify_NO_{0:00}.SetTotalValue", batchIndex));
                                coBatch_01.SetBinding(ccWoBatch.ActualTotalValueProperty, string.Format("WoBatchNotify_NO_{0:00}.ActualTotalValue", batchIndex));
                                coBatch_01.SetBinding(ccWoBatch.ScaleRealValueProperty, string.Format("WoBatchNotify_NO_{0:00}.ScaleRealValue", batchIndex));
                                coBatch_01.SetBinding(ccWoBatch.SettingValueProperty, string.Format("WoBatchNotify_NO_{0:00}.SetValue", batchIndex));
                                coBatch_01.SetBinding(ccWoBatch.BatchAlarmProperty, string.Format("WoBatchNotify_NO_{0:00}.BatchAlarm", batchIndex));
                            }
                        }
                        else
                        {
                            if (_ccTanksCount == Business.Common.SystemClass.SysteSetting.Scale2Num + dirValue)
                            {
                                coBatch_01.InsideThickness = new Thickness(1, 2, 2, 2);
                                coBatch_01.OutsideThickness = new Thickness(0, 2, 2, 2);
                            }
                        }
                    }

                    Grid.SetColumn(coBatch_01, _ccTanksCount);
                    Grid.SetRow(coBatch_01, 0);
                    GridTWoBatchBody.Children.Add(coBatch_01);
                    _ccTanksCount += 1;
                }

                #endregion

                #endregion

                #endregion
            }
            catch (Exception ex)
            {
                // A failure leaves the batch grids partly built. It is only logged, and nothing is
                // shown to the operator.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }
    }
}
