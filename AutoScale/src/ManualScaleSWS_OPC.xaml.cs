/*
 * Builds and runs a multi-scale weighing screen. On load it starts a once-a-second clock and, when
 * CommType is 1, builds a shared scale setting. It then lays out one ManualAutoScale_OPC panel per
 * scale in a two-row grid, each hosting a CustomTemplate whose events feed back into this window.
 * Stock and work-order events from any template start background refreshes that walk every panel
 * in GSWSArea on the UI thread, while batch events copy the current work order and batch into
 * numbered RealTimeValue slots. Bucket material and image come from a database table matched by
 * bucket number, and menu clicks, language changes and menu visibility go through the base window
 * and the user-authority API.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Ink;
using AutoScale.Business.CustomMachine;
using AutoScale.Business.CustomModel;
using System.Threading;
using Common;
using AutoScale.Forms;
using AutoScale.BLL;
using System.Configuration;
using System.ComponentModel;
using UserAuthority.DAL;
using System.Windows.Threading;
using AutoScale.UserControls;
using System.Threading.Tasks;
using UserAuthority.BLL;
using System.Data;

namespace AutoScale
{
    /// <summary>
    /// ManualScaleSWS_OPC.xaml 的交互逻辑
    /// </summary>
    public partial class ManualScaleSWS_OPC : BaseWindow
    {

        /// <summary>
        /// Reassigned for every scale in Window_Loaded, so afterwards it refers only to the last
        /// panel built; other code reaches each panel through GSWSArea.Children instead.
        /// </summary>
        ManualAutoScale_OPC mas;
        /// <summary>
        /// Like mas, this ends up holding only the last template created; each template stays
        /// reachable as Children[0] of its panel's PLCStateGrid.
        /// </summary>
        CustomScale.Business.CustomMachine.ManualScaleSWS.CustomTemplate ct;
        AutoScale.UserControls.BarcodeScanSWS BarcodeScan;

        /// <summary>
        /// Filled only when CommType is 1; otherwise it stays null and is still passed as-is to
        /// each CustomTemplate and to both configuration dialogs.
        /// </summary>
        CustomScale.Business.Common.SystemManage.SystemClass.SystemSetting modbusSystemSetting;

        /// <summary>
        /// Supplies the bucket table read by BindBucketsInfo.
        /// </summary>
        BLL.B_MainForm bm = new B_MainForm();
        BLL.Forms.B_MaterialAndBucket bmb = new BLL.Forms.B_MaterialAndBucket();

        CustomScale.Business.SystemConfig.frm_FactoryConfig frm_FactoryConfig;
        CustomScale.Business.SystemConfig.frm_SystemConfig frm_SystemConfig;
        /// <summary>
        /// Authority API used in WindowRendered to register callbacks, log in and look up menu
        /// items by their codes.
        /// </summary>
        UserAuthority.BLL.B_Api bu = new B_Api();

        public ManualScaleSWS_OPC()
        {
            InitializeComponent();
            try
            {
                // Binds the connection indicator and the whole scale area to shared state objects.
                // The panels added later inherit GSWSArea's DataContext, which is what their NO_n
                // and BucketLocking_NOn bindings resolve against. A failure here is only logged,
                // so the window still opens without these bindings.
                M1State.DataContext = CustomScale.Business.CustomMachine.ManualScaleSWS.ModbusConnectionState.plcConnectionState;
                GSWSArea.DataContext = AutoScale.Business.Common.SystemClass.RealTimeValue.RealTimeWeighing;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SQLError);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                LineNo.Text = "#" + Common.Mtd.MachineID;

                //Load time
                Task task = new Task(() =>
                {
                    // Runs for the life of the process in roughly one-second steps; the text
                    // blocks are UI elements, so each update is pushed through the grid's
                    // dispatcher rather than set from the task thread.
                    while (true)
                    {
                        GridTime.Dispatcher.Invoke(new Action(() =>
                        {
                            DateTime dt = DateTime.Now;
                            EquipDate.Text = dt.ToString("yyyy/MM/dd");
                            EquipTime.Text = dt.ToString("HH:mm:ss");
                        }));

                        System.Threading.Thread.Sleep(1000);
                    }

                });

                task.Start();

                // A non-numeric MachineType throws here and lands in the outer catch, which shows
                // the message and skips the whole layout below. This value only feeds ScaleNum;
                // the panel count further down comes from Common.Mtd.MachineType.
                int scaleNum = int.Parse(AutoScale.Business.Common.SystemClass.SysteSetting.MachineType);
                if (AutoScale.Business.Common.SystemClass.SysteSetting.CommType == 1)
                {
                    // EachScaleBucketNum is 1 when FunctionType is 1 and 2 for any other value;
                    // OperatorID is the logged-in user name as read at load time.
                    modbusSystemSetting = new CustomScale.Business.Common.SystemManage.SystemClass.SystemSetting()
                    {
                        ScaleNum = scaleNum,
                        EachScaleBucketNum = AutoScale.Business.Common.SystemClass.SysteSetting.FunctionType == 1 ? 1 : 2,

                        BU_Code = AutoScale.Business.Common.SystemClass.SysteSetting.BU_Code,
                        BucketLowGaugeValue = AutoScale.Business.Common.SystemClass.SysteSetting.BucketLowGaugeValue,
                        ContinuousProduction = AutoScale.Business.Common.SystemClass.SysteSetting.ContinuousProduction,
                        CreateBarcode = AutoScale.Business.Common.SystemClass.SysteSetting.CreateBarcode,
                        FactoryCode = AutoScale.Business.Common.SystemClass.SysteSetting.FactoryCode,
                        FoolProofing = AutoScale.Business.Common.SystemClass.SysteSetting.FoolProofing,
                        MachineID = AutoScale.Business.Common.SystemClass.SysteSetting.MachineID,
                        MESExist = AutoScale.Business.Common.SystemClass.SysteSetting.MESExist,
                        PrintBarcode = AutoScale.Business.Common.SystemClass.SysteSetting.PrintBarcode,
                        ScanBarcodeCOM = AutoScale.Business.Common.SystemClass.SysteSetting.ScanBarcodeCOM,
                        CompletedBarcodeExDateAddDays = AutoScale.Business.Common.SystemClass.SysteSetting.CompletedBarcodeExDateAddDays,
                        MachineType = AutoScale.Business.Common.SystemClass.SysteSetting.MachineType,
                        FunctionType = AutoScale.Business.Common.SystemClass.SysteSetting.FunctionType,
                        OperatorID = UserAuthority.Common.Mtd.UserName,
                        
                    };

                    // The 2D station name is chosen only when barcodes are created and the
                    // upper-cased factory code equals Common.Mtd.FactoryCode2DBarcode; every other
                    // case prints to Scale01. ToUpper is reached only when CreateBarcode is true,
                    // because && stops early.
                    if (AutoScale.Business.Common.SystemClass.SysteSetting.CreateBarcode && AutoScale.Business.Common.SystemClass.SysteSetting.FactoryCode.ToUpper() == Common.Mtd.FactoryCode2DBarcode)
                        CustomScale.Business.Common.SystemManage.SystemClass.OPCSystemSetting.PrintStationName = "Scale012DBarcode";
                    else
                        CustomScale.Business.Common.SystemManage.SystemClass.OPCSystemSetting.PrintStationName = "Scale01";
                }
                /// 调整料斗布局
                RowDefinition r1 = new RowDefinition();
                // Row 0 and row 2 share the height equally as star rows, and row 1 is a fixed
                // 10-pixel gap between the two bands of panels.
                r1.Height = new GridLength(1, GridUnitType.Star);
                GSWSArea.RowDefinitions.Add(r1);

                r1 = new RowDefinition();
                r1.Height = new GridLength(10, GridUnitType.Pixel);
                GSWSArea.RowDefinitions.Add(r1);

                r1 = new RowDefinition();
                r1.Height = new GridLength(1, GridUnitType.Star);
                GSWSArea.RowDefinitions.Add(r1);

                // Panels are split evenly over two rows: the first (MachineType + 1) / 2 go in row 0 and
                // the rest in row 2, with row 1 as a 10-pixel gap. With MachineType 8 there are 4
                // star columns, panels 1-4 in row 0 and panels 5-8 in columns 0-3 of row 2. With
                // an odd count such as 5 there are 3 columns, panels 1-3 in row 0 and panels 4-5
                // in columns 0-1 of row 2.
                while (GSWSArea.ColumnDefinitions.Count < (Common.Mtd.MachineType + 1) / 2)
                {
                    ColumnDefinition colDef = new ColumnDefinition();
                    colDef.Width = new GridLength(1, GridUnitType.Star);
                    GSWSArea.ColumnDefinitions.Add(colDef);
                }

                // Panels are numbered from 1, and the same number serves as MachineID, service
                // name, BucketNo, template scale number and binding suffix. Panel i+1 therefore
                // sits at index i of GSWSArea.Children, and ub_BucketDoubleClick relies on that
                // index.
                for (int i = 0; i < Common.Mtd.MachineType; i++)
                {
                    mas = new ManualAutoScale_OPC(new ManualAutoScaleParameter()
                    {
                        MachineID = (i + 1).ToString(),
                        deviceServiceName = (i + 1).ToString()
                    });
                    mas.BucketNo = (i + 1).ToString();

                    // The last argument is the 1-based scale number; every template gets the same
                    // printBarcode and printErrorBarcode values and the shared
                    // modbusSystemSetting, which is null when CommType is not 1.
                    ct = new CustomScale.Business.CustomMachine.ManualScaleSWS.CustomTemplate(CustomScale.Business.Common.SystemManage.SystemClass.OPCSystemSetting.printBarcode,
                                                                                                    CustomScale.Business.Common.SystemManage.SystemClass.OPCSystemSetting.printErrorBarcode,
                                                                                                    modbusSystemSetting,
                                                                                                    Convert.ToInt32((i + 1).ToString()));
                    // All templates share the same four handlers, so a stock or work-order change
                    // on any scale refreshes every panel, while the batch handler tells scales
                    // apart by its MachineCode argument.
                    ct.MaterialStockChange += new CustomScale.Business.CustomMachine.ManualScaleSWS.CustomTemplate.MaterialStockChangeEventArgs(Machine_MaterialStockChange);//更新料口库存
                    ct.WorkOrderStateChange += new CustomScale.Business.CustomMachine.ManualScaleSWS.CustomTemplate.WorkOrderStateChangeEventArgs(Machine_WorkOrderStateChange);//更新料单状态
                    ct.WorkOrderBatchChange += new CustomScale.Business.CustomMachine.ManualScaleSWS.CustomTemplate.WorkOrderBatchChangeEventArgs(Machine_WorkOrderBatchChange);
                    ct.LicenseEvent += new CustomScale.Business.CustomMachine.ManualScaleSWS.CustomTemplate.CustomActionEventArgs(ct_LicenseEvent);//检查加密锁

                    // The template must be the first child of PLCStateGrid, because
                    // ub_BucketDoubleClick fetches it back as Children[0].
                    mas.PLCStateGrid.Children.Add(ct);

                    // These four text blocks bind against the CurrentWorkOrder object the template
                    // holds at this moment; if the template later assigns a different object, the
                    // blocks keep pointing at this one.
                    mas.tbCurrentBatch.DataContext = ct.CurrentWorkOrder;
                    mas.tbTotalBatch.DataContext = ct.CurrentWorkOrder;
                    mas.tbFormulaNo.DataContext = ct.CurrentWorkOrder;
                    mas.tbSettingValue.DataContext = ct.CurrentWorkOrder;

                    // No Source is given, so the paths resolve against the inherited DataContext,
                    // RealTimeWeighing. Panel 3, for example, binds xRealTimeValue to NO_3 and
                    // xBucketLockStatus to BucketLocking_NO3.
                    mas.SetBinding(ManualAutoScale_OPC.xRealTimeValue, new Binding(string.Format("NO_{0}", (i + 1).ToString())));
                    mas.SetBinding(ManualAutoScale_OPC.xBucketLockStatus, new Binding(string.Format("BucketLocking_NO{0}", (i + 1).ToString())));

                    mas.BucketDoubleClick += new ManualAutoScale_OPC.ParamEventArgs(ub_BucketDoubleClick);

                    this.GSWSArea.Children.Add(mas);
                    if (i < (Common.Mtd.MachineType + 1) / 2)
                    {
                        Grid.SetRow(mas, 0);
                        Grid.SetColumn(mas, i);
                    }
                    else
                    {
                        Grid.SetRow(mas, 2);
                        Grid.SetColumn(mas, i - (Common.Mtd.MachineType + 1) / 2);
                    }
                }

                // Runs on a background worker and returns at once, so material numbers and images
                // appear after the window has finished loading.
                BindBucketsInfo();

                // A missing FoolProofing key makes ToString throw, and the outer catch reports it.
                // The as-cast below succeeds because only ManualAutoScale_OPC panels are added to
                // GSWSArea.
                if (ConfigurationManager.AppSettings["FoolProofing"].ToString() == "Y")
                {
                    for (int i = 0; i < GSWSArea.Children.Count; i++)
                    {
                        (GSWSArea.Children[i] as ManualAutoScale_OPC).ShowBucketLock = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 料斗库存发生变化
        /// </summary>
        /// <param name="obj"></param>
        private void Machine_MaterialStockChange(object obj)
        {
            // Raised by any template; the refresh covers all panels, not just the one whose stock
            // changed.
            GetBucketQty();
        }

        /// <summary>
        /// 料单加料状态发生变化
        /// </summary>
        private void Machine_WorkOrderStateChange(object obj)
        {
            // Also called directly with null after the factory configuration is saved; the
            // argument is not used.
            WorkOrderSechdule_Refresh();
        }

        private void Machine_WorkOrderBatchChange(string workOrderNo, int Batch, int MachineCode)
        {
            try
            {
                // MachineCode selects one of eight fixed slots, and values outside 1-8 match no
                // case and are ignored. For example, MachineCode 3 with batch 5 stores the work
                // order in CurrentWorkOrderNo_3 and 5 in CurrentBatch_3.
                switch (MachineCode)
                {
                    case 1:
                        AutoScale.Business.Common.SystemClass.RealTimeValue.CurrentWorkOrderNo_1 = workOrderNo;
                        AutoScale.Business.Common.SystemClass.RealTimeValue.CurrentBatch_1 = Batch;
                        break;
                    case 2:
                        AutoScale.Business.Common.SystemClass.RealTimeValue.CurrentWorkOrderNo_2 = workOrderNo;
                        AutoScale.Business.Common.SystemClass.RealTimeValue.CurrentBatch_2 = Batch;
                        break;
                    case 3:
                        AutoScale.Business.Common.SystemClass.RealTimeValue.CurrentWorkOrderNo_3 = workOrderNo;
                        AutoScale.Business.Common.SystemClass.RealTimeValue.CurrentBatch_3 = Batch;
                        break;
                    case 4:
                        AutoScale.Business.Common.SystemClass.RealTimeValue.CurrentWorkOrderNo_4 = workOrderNo;
                        AutoScale.Business.Common.SystemClass.RealTimeValue.CurrentBatch_4 = Batch;
                        break;
                    case 5:
                        AutoScale.Business.Common.SystemClass.RealTimeValue.CurrentWorkOrderNo_5 = workOrderNo;
                        AutoScale.Business.Common.SystemClass.RealTimeValue.CurrentBatch_5 = Batch;
                        break;
                    case 6:
                        AutoScale.Business.Common.SystemClass.RealTimeValue.CurrentWorkOrderNo_6 = workOrderNo;
                        AutoScale.Business.Common.SystemClass.RealTimeValue.CurrentBatch_6 = Batch;
                        break;
                    case 7:
                        AutoScale.Business.Common.SystemClass.RealTimeValue.CurrentWorkOrderNo_7 = workOrderNo;
                        AutoScale.Business.Common.SystemClass.RealTimeValue.CurrentBatch_7 = Batch;
                        break;
                    case 8:
                        AutoScale.Business.Common.SystemClass.RealTimeValue.CurrentWorkOrderNo_8 = workOrderNo;
                        AutoScale.Business.Common.SystemClass.RealTimeValue.CurrentBatch_8 = Batch;
                        break;
                }
            }catch(Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SQLError);
            }
        }

        /// <summary>
        /// 检查加密锁
        /// </summary>
        private bool ct_LicenseEvent(object obj)
        {
            try
            {
                // Runs the check fresh on every call and reports the resulting EncryptDogState;
                // any exception counts as a failed check and returns false.
                EncryptDogMtd sw = new EncryptDogMtd();
                sw.WORunEncryptDogCheck();
                return sw.EncryptDogState;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 料斗双击，修改参数
        /// </summary>
        private void ub_BucketDoubleClick(string workOrderNo, string BucketNo)
        {
            try
            {
                // The first argument is passed on to the dialog as its first value, and a blank
                // value ends the call without opening anything.
                string bucketNo = workOrderNo;
                if (string.IsNullOrWhiteSpace(bucketNo))
                    return;
                ManualScaleSWS_OPC ms = this;
                frm_ModifyParameter mp = new frm_ModifyParameter(bucketNo, Convert.ToInt32(BucketNo));
                mp.FinishUpdate += new frm_ModifyParameter.ParamEventArgs(() =>
                {
                    // BucketNo is 1-based, so bucket 4 maps to GSWSArea.Children[3]; this depends
                    // on panels having been added in bucket order in Window_Loaded. After the
                    // dialog reports a saved update, UpdateFormula is set on the template's
                    // current work order, and nothing happens when no work order is active.
                    ManualAutoScale_OPC mai = (ManualAutoScale_OPC)ms.GSWSArea.Children[Convert.ToInt32(BucketNo) - 1];
                    if (mai != null)
                    {
                        CustomScale.Business.CustomMachine.ManualScaleSWS.CustomTemplate ct = (CustomScale.Business.CustomMachine.ManualScaleSWS.CustomTemplate)mai.PLCStateGrid.Children[0];
                        if (ct != null && ct.CurrentWorkOrder != null)
                        {
                            ct.CurrentWorkOrder.UpdateFormula = true;
                        }
                    }
                });

                // Modal, so this window cannot open a second parameter dialog until this one
                // closes.
                mp.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SQLError);
            }
        }

        #region "事件"

        #region "菜单"
        /// <summary>
        /// 菜单事件--点击菜单后触发
        /// </summary>
        /// <param name="MenuCode"></param>
        private void Menu1_AfterMenuClick(string MenuCode)
        {
            // Codes not listed here are ignored, and UserLogin is accepted but does nothing.
            // MaterialAndBucket and BucketStock only start background refreshes, so they return at
            // once.
            switch (MenuCode)
            {
                case "MaterialAndBucket": //料口查询
                    BindBucketsInfo();
                    break;
                case "FactoryParaConf": //工厂参数配置
                    // A new dialog is created on each click. After it reports a saved change, the
                    // bucket info is rebound and every panel's work order schedule is refreshed.
                    frm_FactoryConfig = new CustomScale.Business.SystemConfig.frm_FactoryConfig(modbusSystemSetting);
                    frm_FactoryConfig.ModifyFactoryConfig += new CustomScale.Business.SystemConfig.frm_FactoryConfig.ModifyFactoryConfigEventHanlder(() =>
                    {
                        BindBucketsInfo();
                        Machine_WorkOrderStateChange(null);
                    });
                    frm_FactoryConfig.ShowDialog();
                    break;
                case "BucketStock":
                    GetBucketQty();
                    break;
                case "UserLogin": //用户登录
                    break;
                case "SystemConfig": //系统配置
                    // Receives the same modbusSystemSetting as the templates, which is null unless
                    // CommType is 1.
                    frm_SystemConfig = new CustomScale.Business.SystemConfig.frm_SystemConfig(modbusSystemSetting);
                    frm_SystemConfig.ShowDialog();
                    break;
            }
        }
        #endregion
        #region "语言切换"
        /// <summary>
        /// 菜单事件--切换语言
        /// </summary>
        /// <param name="MenuCode"></param>
        private void Menu1_ChangeLang(string MenuCode)
        {
        }
        #endregion
        /// <summary>
        /// 绑定料口信息
        /// </summary>
        private void BindBucketsInfo()
        {
            // The database read runs on the worker thread, and only the panel updates are
            // marshalled to the UI thread. If the connection flag reports failure, an error box is
            // shown on the UI thread and no panel is touched.
            BackgroundWorker workerRead = new BackgroundWorker();
            workerRead.DoWork += delegate(object send, DoWorkEventArgs args)
            {
                try
                {
                    if (!Common.Mtd.DatabaseConnectionOK)
                    {
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            new WMsgBox("ERROR", "Database connection failure").ShowDialog();            //数据库连接失败
                        }));
                        return;
                    }

                    // The whole table is read once and then filtered per panel below.
                    DataTable dt = bm.GetBucketsInfo();
                    DataView dv = new DataView(dt);
                    GSWSArea.Dispatcher.Invoke(new Action(() =>
                    {
                        for (int i = 0; i < GSWSArea.Children.Count; i++)
                        {
                            ManualAutoScale_OPC bg = GSWSArea.Children[i] as ManualAutoScale_OPC;
                            // Filters on the panel's BucketNo string, for example BucketNo='3' for
                            // the third panel. Only the first matching row is used, and a panel
                            // with no row keeps whatever MaterialNo and image it had before.
                            dv.RowFilter = "BucketNo='" + bg.BucketNo + "'";
                            if (dv.Count > 0)
                            {
                                bg.MaterialNo = dv[0]["PartNo"].ToString();
                                bg.Bucket_Img = dv[0]["BucketGroup"].ToString();
                            }
                        }
                    }));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);//出错日志记录
                }
            };
            workerRead.RunWorkerAsync();
        }

        /// <summary>
        /// 刷新料单状态
        /// </summary>
        private void WorkOrderSechdule_Refresh()
        {
            try
            {
                // The worker does no work of its own but immediately invokes back onto the UI
                // thread, so each panel's WorkOrderSechdule_Refresh runs there with its own
                // MachineCode. The worker is disposed once it completes, and exceptions inside it
                // are only logged.
                BackgroundWorker workerRead = new BackgroundWorker();
                workerRead.DoWork += delegate(object send, DoWorkEventArgs args)
                {
                    try
                    {
                        GSWSArea.Dispatcher.Invoke(new Action(() =>
                        {
                            for (int i = 0; i < GSWSArea.Children.Count; i++)
                            {
                                ManualAutoScale_OPC msc = (ManualAutoScale_OPC)GSWSArea.Children[i];
                                msc.WorkOrderSechdule_Refresh(msc.MachineCode);
                            }
                        }));
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.SQLError);
                    }
                };
                workerRead.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                {
                    workerRead.Dispose();
                };
                workerRead.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);//出错日志记录
            }
        }

        /// <summary>
        /// 绑定各料口用量
        /// </summary>
        private void GetBucketQty()
        {
            try
            {
                // Same pattern as WorkOrderSechdule_Refresh: every panel reloads its material
                // stock on the UI thread, and any exception is only logged.
                BackgroundWorker workerRead = new BackgroundWorker();
                workerRead.DoWork += delegate(object send, DoWorkEventArgs args)
                {
                    try
                    {
                        GSWSArea.Dispatcher.Invoke(new Action(() =>
                        {
                            for (int i = 0; i < GSWSArea.Children.Count; i++)
                            {
                                ManualAutoScale_OPC msc = (ManualAutoScale_OPC)GSWSArea.Children[i];
                                msc.GetMaterialStock();
                            }
                        }));
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.SQLError);
                    }
                };
                workerRead.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                {
                    workerRead.Dispose();
                };
                workerRead.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        #endregion

        #region "访问权限"
        void WindowRendered(object sender, EventArgs e)
        {
            try
            {
                // Both the check and the init callbacks go to deleg1, and they are registered
                // before MenuLoad and Login so they are in place when those run.
                bu.SetFormAuthCheckDelegentEvent(new D_Api.DelegEvent(deleg1));
                bu.SetFormAuthInitDelegentEvent(new D_Api.DelegEvent(deleg1));
                Menu1.MenuLoad();
                bu.Login();
                // Menu M007 is shown only when fool-proofing is on and M041 only when it is off,
                // so exactly one of them is visible whenever both exist; a code that is not found
                // is skipped.
                System.Windows.Controls.MenuItem mi = bu.GetMenu("M007");
                if (mi != null)
                {
                    mi.Visibility = Common.Mtd.FoolProofing == false ? Visibility.Collapsed : Visibility.Visible;
                }
                System.Windows.Controls.MenuItem mi1 = bu.GetMenu("M041");
                if (mi1 != null)
                {
                    mi1.Visibility = Common.Mtd.FoolProofing == false ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        void deleg1(string[] p)
        {
            try
            {
                List<UserAuthority.Model.AuthModel> ms = bu.GetAuthByMenuNo("M037");
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Forwards the menu code and its authority list to the base window unchanged.
        /// </summary>
        void MenuClickEvent(string pMenuNo, List<UserAuthority.Model.AuthModel> pListAuth)
        {
            base.OnMenuClickEvent(pMenuNo, pListAuth);
        }
        #endregion
        #region "protected method"
        /// <summary>
        /// The base window calls these overrides: language changes go to Menu1, and menu clicks go
        /// to Menu1_AfterMenuClick.
        /// </summary>
        protected override void OnChangeLanguage(string LanguageCode)
        {
            Menu1._changeLanguage(LanguageCode);
        }
        protected override void OnMenuAfterMenuClick(string MenuCode)
        {
            Menu1_AfterMenuClick(MenuCode);
        }
        #endregion
    }
}
