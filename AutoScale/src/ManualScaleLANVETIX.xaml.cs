/*
 * Runs a weighing station window with eight automatic bucket panels in two rows of four and one
 * manual scale panel, and keeps their status, materials, stock and work order schedule on screen.
 * The constructor builds the panels, gives each row one shared connection-state object, and binds
 * the manual panel to the work order and metering flags of M1. The load handler starts a clock,
 * loads bucket materials and the manual schedule, and listens for schedule refresh requests. When
 * FoolProofing is "Y", it also opens a serial barcode link: each scan is validated, checked
 * against the single locked bucket, written to two scan servers as a result code, and reset to 0
 * later unless a newer result arrives first. Menu handlers open modal dialogs and refresh bucket
 * materials or stock after some of them close. The constructor must run before the load handler,
 * and the load handler must run before any scan, because the later steps use the panels, M1, gg1,
 * gg2 and the protocol writers created earlier.
 */
using AutoScale.Business.CustomMachine;
using AutoScale.Business.CustomModel;
using AutoScale.Business.StationUI.Manual;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Configuration;
using DeviceService;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Model;
using System.Threading.Tasks;
using UserAuthority.DAL;
using UserAuthority.BLL;
using UserAuthority.Model;
using Common;

namespace AutoScale
{
    /// <summary>
    /// ManualScaleLANVETIX.xaml 的交互逻辑
    /// </summary>
    public partial class ManualScaleLANVETIX : System.Windows.Window
    {
        #region Automatic Property

        /// <summary>
        /// Manual scale object for machine "0". Its workOrderFormula and meterFlag objects feed the
        /// MWS1 bindings. The run button and the work order actions call its RunMetering and
        /// MeteringStop.
        /// </summary>
        AutoScale.Business.StationUI.Manual.ManualScale M1;
        /// <summary>
        /// Connection-state objects, each created with a controller key. Each exposes
        /// plcConnectionState, which a status indicator uses as its DataContext.
        /// </summary>
        ConnectionState cs01;
        ConnectionState cs02;
        ConnectionState cs03;
        /// <summary>
        /// Panels for buckets 1 to 4, placed in the first grid row. All four are built with mass01.
        /// </summary>
        ManualAutoScale mas01;
        ManualAutoScale mas02;
        ManualAutoScale mas03;
        ManualAutoScale mas04;

        /// <summary>
        /// Panels for buckets 5 to 8, placed in the second grid row. All four are built with
        /// mass02.
        /// </summary>
        ManualAutoScale mas05;
        ManualAutoScale mas06;
        ManualAutoScale mas07;
        ManualAutoScale mas08;

        /// <summary>
        /// One state object per grid row. The four panels of a row are given the same instance, so
        /// one assignment to PlcConnection reaches the whole row.
        /// </summary>
        ManualAutoScaleState mass01;
        ManualAutoScaleState mass02;
        /// <summary>
        /// Field initializers run before the constructor body, so LoadDeviceXml.listDeviceServices
        /// must already be filled when the window is created. The barcode code later reads
        /// listGroups, IP, Port and StationNo from ds1 and ds2, so the device configuration needs
        /// services named SWS1 and SWS2.
        /// </summary>
        AutoScale.Business.Common.SystemClass.DeviceService ds1 = LoadDeviceXml.listDeviceServices.Where(g => g.Name == "SWS1").FirstOrDefault();//扫码服务器
        AutoScale.Business.Common.SystemClass.DeviceService ds2 = LoadDeviceXml.listDeviceServices.Where(g => g.Name == "SWS2").FirstOrDefault();//扫码服务器

        /// <summary>
        /// Set only in the FoolProofing branch of the load handler. WriteScanData and both
        /// completion handlers look up their scan-complete and bucket-number points in these
        /// groups.
        /// </summary>
        Group gg1;
        Group gg2;
        /// <summary>
        /// Writers 11 and 21 send scan results and have completion handlers attached. Writers 12
        /// and 22 send only the reset to 0 and have no handler, so a reset write never starts
        /// another wait-and-reset cycle.
        /// </summary>
        FatekProtocol fpBarcodeWrite11 = null;//四口四Modbus上扫码服务器写入条码通知
        FatekProtocol fpBarcodeWrite12 = null;//四口四Modbus上扫码服务器写入条码关闭
        FatekProtocol fpBarcodeWrite21 = null;//四口四Modbus扫码服务器写入条码通知
        FatekProtocol fpBarcodeWrite22 = null;//四口四Modbus扫码服务器写入条码关闭
        /// <summary>
        /// Serial barcode link created and opened by scan(). It stays null when FoolProofing is off
        /// or the COM setting has fewer than five fields.
        /// </summary>
        NetRs232 nrs;
        /// <summary>
        /// Scratch results of the locked-bucket count in QueryBarcode. They are reset at the start
        /// of every valid scan, so their values describe only the latest scan.
        /// </summary>
        int OpenedBucketQty = 0;
        int OpenedBucketNo = 0;
        bool SWS1OnLine = true;
        bool SWS2OnLine = true;
        /// <summary>
        /// One flag shared by WriteScanData and both completion handlers. A handler sets it to true
        /// when its wait starts, and any later result write sets it to false.
        /// </summary>
        bool WaitingScan = true;
        /// <summary>
        /// Authority helper used to register form delegates, load and look up menus, and log users
        /// in and out.
        /// </summary>
        UserAuthority.BLL.B_Api bu = new UserAuthority.BLL.B_Api();

        #endregion
        /// <summary>
        /// 初始化 *
        /// 1. 参数初始化
        /// 2. 控件事件初始化
        /// </summary>
        public ManualScaleLANVETIX()
        {
            // Must run first, because GridSWS, MWS1 and the M1State, M2State and M3State
            // indicators used below are created from the XAML here.
            InitializeComponent();
            
            // Any failure in the setup below is written to the error log. The window still opens
            // with whatever steps finished before the exception.
            try
            {
                //初始化ManualAutoScale状态属性
                mass01 = new ManualAutoScaleState();
                mass02 = new ManualAutoScaleState();

                //初始化ManualAutoScale、恢复参数
                mas01 = new ManualAutoScale(new ManualAutoScaleParameter { MachineID = "1", deviceServiceName = "1" }, mass01);
                mas01.BucketNo = "1";
                mas01.BlankingCategory = "S";
                // Grid.SetRow and Grid.SetColumn set attached properties, so calling them after
                // Children.Add still places the panel correctly.
                GridSWS.Children.Add(mas01);
                Grid.SetRow(mas01, 0);
                Grid.SetColumn(mas01, 0);

                // Still first row, so this panel shares mass01 with mas01.
                mas02 = new ManualAutoScale(new ManualAutoScaleParameter { MachineID = "2", deviceServiceName = "2" }, mass01);
                mas02.BucketNo = "2";
                mas02.BlankingCategory = "S";
                GridSWS.Children.Add(mas02);
                Grid.SetRow(mas02, 0);
                Grid.SetColumn(mas02, 1);

                mas03 = new ManualAutoScale(new ManualAutoScaleParameter { MachineID = "3", deviceServiceName = "3" }, mass01);
                mas03.BucketNo = "3";
                mas03.BlankingCategory = "S";
                GridSWS.Children.Add(mas03);
                Grid.SetRow(mas03, 0);
                Grid.SetColumn(mas03, 2);

                mas04 = new ManualAutoScale(new ManualAutoScaleParameter { MachineID = "4", deviceServiceName = "4" }, mass01);
                mas04.BucketNo = "4";
                mas04.BlankingCategory = "S";
                GridSWS.Children.Add(mas04);
                Grid.SetRow(mas04, 0);
                Grid.SetColumn(mas04, 3);

                // Start of the second row. From here on the panels share mass02, which is updated
                // by the second controller's handler.
                mas05 = new ManualAutoScale(new ManualAutoScaleParameter { MachineID = "5", deviceServiceName = "5" }, mass02);
                mas05.BucketNo = "5";
                mas05.BlankingCategory = "S";
                GridSWS.Children.Add(mas05);
                Grid.SetRow(mas05, 1);
                Grid.SetColumn(mas05, 0);

                mas06 = new ManualAutoScale(new ManualAutoScaleParameter { MachineID = "6", deviceServiceName = "6" }, mass02);
                mas06.BucketNo = "6";
                mas06.BlankingCategory = "S";
                GridSWS.Children.Add(mas06);
                Grid.SetRow(mas06, 1);
                Grid.SetColumn(mas06, 1);

                mas07 = new ManualAutoScale(new ManualAutoScaleParameter { MachineID = "7", deviceServiceName = "7" }, mass02);
                mas07.BucketNo = "7";
                mas07.BlankingCategory = "S";
                GridSWS.Children.Add(mas07);
                Grid.SetRow(mas07, 1);
                Grid.SetColumn(mas07, 2);

                mas08 = new ManualAutoScale(new ManualAutoScaleParameter { MachineID = "8", deviceServiceName = "8" }, mass02);
                mas08.BucketNo = "8";
                mas08.BlankingCategory = "S";
                GridSWS.Children.Add(mas08);
                Grid.SetRow(mas08, 1);
                Grid.SetColumn(mas08, 3);


                // Controller "1" reports for the first row of buckets and controller "5" for the
                // second row. cs03 ("0") belongs to the manual scale and has no handler. Its state
                // is only read by the run button.
                cs01 = new ConnectionState("1");
                cs01.ConnectionComplete += cs01_ConnectionComplete;
                cs02 = new ConnectionState("5");
                cs02.ConnectionComplete += cs02_ConnectionComplete;
                // The indicators take each state object as their DataContext, so their own
                // bindings resolve against properties of plcConnectionState.
                M1State.DataContext = cs01.plcConnectionState;
                M2State.DataContext = cs02.plcConnectionState;
                // MWS1 is bound to properties of M1 below. Each binding keeps the object instance
                // given here, so replacing M1 later leaves the panel on the old objects.
                M1 = new Business.StationUI.Manual.ManualScale("0");

                // The manual scale's connection object has no completion handler. Its PLCState is
                // read only when the run button is pressed.
                cs03 = new ConnectionState("0");
                M3State.DataContext = cs03.plcConnectionState;

                // Each binding names a property of M1.workOrderFormula by string and pushes it
                // into a dependency property of MWS1. If a named property does not exist, WPF
                // reports a binding error in trace output and throws nothing.
                System.Windows.Data.BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xCurrentBatch, new System.Windows.Data.Binding("CurrentBatch")
                {
                    Source = M1.workOrderFormula
                });

                System.Windows.Data.BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xBatch, new System.Windows.Data.Binding("Batch")
                {
                    Source = M1.workOrderFormula
                });

                System.Windows.Data.BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xFormulaNo, new System.Windows.Data.Binding("ProductNo")
                {
                    Source = M1.workOrderFormula
                });

                System.Windows.Data.BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xSetValue, new System.Windows.Data.Binding("SetValue")
                {
                    Source = M1.workOrderFormula
                });


                System.Windows.Data.BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xRealScaleValue, new System.Windows.Data.Binding("RealScaleValue")
                {
                    Source = M1.workOrderFormula
                });

               

                // Metering is the overall running flag. The same flag also decides in
                // MWS1_MachineRun whether a run request starts metering.
                System.Windows.Data.BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xScaleState, new System.Windows.Data.Binding("Metering")
                {
                    Source = M1.meterFlag
                });

                
                // The eight per-bucket flags Metering_NO_01 to Metering_NO_08 drive the eight
                // bucket state indicators xScaleState1 to xScaleState8 of the manual panel, in the
                // same order.
                System.Windows.Data.BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xScaleState1, new System.Windows.Data.Binding("Metering_NO_01")
                {
                    Source = M1.meterFlag
                });

                System.Windows.Data.BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xScaleState2, new System.Windows.Data.Binding("Metering_NO_02")
                {
                    Source = M1.meterFlag
                });

                System.Windows.Data.BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xScaleState3, new System.Windows.Data.Binding("Metering_NO_03")
                {
                    Source = M1.meterFlag
                });

                System.Windows.Data.BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xScaleState4, new System.Windows.Data.Binding("Metering_NO_04")
                {
                    Source = M1.meterFlag
                });

                System.Windows.Data.BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xScaleState5, new System.Windows.Data.Binding("Metering_NO_05")
                {
                    Source = M1.meterFlag
                });

                System.Windows.Data.BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xScaleState6, new System.Windows.Data.Binding("Metering_NO_06")
                {
                    Source = M1.meterFlag
                });

                System.Windows.Data.BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xScaleState7, new System.Windows.Data.Binding("Metering_NO_07")
                {
                    Source = M1.meterFlag
                });

                System.Windows.Data.BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xScaleState8, new System.Windows.Data.Binding("Metering_NO_08")
                {
                    Source = M1.meterFlag
                });
            }
            catch (Exception ee)
            {
                // Constructor errors are only logged and not shown to the user, unlike errors in
                // the load handler.
                Log.GetIns().WriteErrorLog(ee, Log.LogType.System);
            }
        }

        /// <summary>
        /// Receives the first controller's connection result as a bool and stores it in the row-one
        /// state. Any exception is logged and does not reach ConnectionState.
        /// </summary>
        private void cs01_ConnectionComplete(bool state)
        {
            try
            {
                // This is raised by ConnectionState. All four panels sharing mass01 pick up the
                // new state.
                mass01.PlcConnection = state;
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, Log.LogType.System);
            }
        }

        /// <summary>
        /// Same as the first-row handler, but the result goes to mass02, so only panels mas05 to
        /// mas08 change.
        /// </summary>
        private void cs02_ConnectionComplete(bool state)
        {
            try
            {
                mass02.PlcConnection = state;
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, Log.LogType.System);
            }
        }

        /// <summary>
        /// Runs these steps in order: clock, schedule refresh subscription, bucket materials,
        /// manual schedule, optional barcode setup, and optional MES hook-up. An exception stops
        /// the remaining steps.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                #region 显示时间
                //更新时间
                Task t = new Task(() =>
                {
                    while (true)
                    {
                        GridTime.Dispatcher.Invoke(new Action(() =>
                        {
                            DateTime currentTime = DateTime.Now;
                            EquipDate.Text = currentTime.ToString("yyyy/MM/dd");
                            EquipTime.Text = currentTime.ToString("HH:mm:ss");
                        }));
                        System.Threading.Thread.Sleep(1000);
                    }
                });
                t.Start();
                #endregion

                //下达工单后更新工单安排
                AutoScale.BLL.B_MainForm.RefreshSWSWorkOrder += (obj) =>
                {
                    switch (obj.ToString())
                    {
                        case "1": //一号称
                            mas01.GetWorkOrderSchedule();
                            break;
                        case "2":
                            mas02.GetWorkOrderSchedule();
                            break;
                        case "3":
                            mas03.GetWorkOrderSchedule();
                            break;
                        case "4":
                            mas04.GetWorkOrderSchedule();
                            break;
                        case "5":
                            mas05.GetWorkOrderSchedule();
                            break;
                        case "6":
                            mas06.GetWorkOrderSchedule();
                            break;
                        case "7":
                            mas07.GetWorkOrderSchedule();
                            break;
                        case "8":
                            mas08.GetWorkOrderSchedule();
                            break;
                        case "0": //手动秤
                            bindWOSchedule();
                            break;
                    }
                };

                // Both loads start on the UI thread. BindBucketsInfo finishes before the next
                // line, while bindWOSchedule returns at once and fills the schedule slots later
                // from a worker.
                BindBucketsInfo();

                bindWOSchedule();

                // This throws if the FoolProofing key is missing. The exception is caught below
                // and shown as a message box, and the MES hook-up after it is skipped.
                if (System.Configuration.ConfigurationManager.AppSettings["FoolProofing"].ToString() == "Y")
                {
                    // The completion handler is attached before any write is made, so the reset
                    // logic applies to the first scan result as well.
                    fpBarcodeWrite11 = new FatekProtocol();
                    fpBarcodeWrite11.WriteMixedDataComplete += fpBarcodeWrite11_WriteMixedDataComplete;
                    fpBarcodeWrite12 = new FatekProtocol();

                    fpBarcodeWrite21 = new FatekProtocol();
                    fpBarcodeWrite21.WriteMixedDataComplete += fpBarcodeWrite21_WriteMixedDataComplete;
                    fpBarcodeWrite22 = new FatekProtocol();

                    // Both scan servers must define a "BucketsAndBarcode" group. If either is
                    // missing, gg1 or gg2 stays null and WriteScanData fails on every scan.
                    gg1 = ds1.listGroups.Where(d => d.Name == "BucketsAndBarcode").FirstOrDefault();
                    gg2 = ds2.listGroups.Where(d => d.Name == "BucketsAndBarcode").FirstOrDefault();

                    // The completion handlers are attached before scan() starts, so the first
                    // write result is not missed.
                    scan();
                }

                // With MES present, the eight panels and M1 all forward BatchComplete to a new
                // BatchCompleteReporter instance for each event. The work order number and batch
                // are passed on unchanged.
                if (Mtd.MESExist)
                {
                    mas01.BatchComplete += (WorkOrderNo, Batch) =>
                    {
                        new Forms.BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch);

                    };
                    mas02.BatchComplete += (WorkOrderNo, Batch) =>
                    {
                        new Forms.BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch);

                    };
                    mas03.BatchComplete += (WorkOrderNo, Batch) =>
                    {
                        new Forms.BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch);

                    };
                    mas04.BatchComplete += (WorkOrderNo, Batch) =>
                    {
                        new Forms.BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch);
                    };
                    mas05.BatchComplete += (WorkOrderNo, Batch) =>
                    {
                        new Forms.BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch);
                    };
                    mas06.BatchComplete += (WorkOrderNo, Batch) =>
                    {
                        new Forms.BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch);
                    };
                    mas07.BatchComplete += (WorkOrderNo, Batch) =>
                    {
                        new Forms.BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch);
                    };
                    mas08.BatchComplete += (WorkOrderNo, Batch) =>
                    {
                        new Forms.BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch);
                    };
                    M1.BatchComplete += (WorkOrderNo, Batch) =>
                    {
                        new Forms.BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch);
                    };

                    // With MES present, the manual scale schedule is refreshed every 15 seconds
                    // for the lifetime of the process. The loop never exits.
                    Task t1 = new Task(() =>
                    {
                        while (true)
                        {
                            // The sleep comes before the refresh, so the first timed refresh
                            // happens 15 seconds after loading. The earlier direct call covers the
                            // initial display.
                            System.Threading.Thread.Sleep(15000);
                            bindWOSchedule();
                        }
                    });
                    t1.Start();
                }
            }
            catch (Exception ee)
            {
                // Only the message text is shown. Steps after the failing one, such as the MES
                // subscriptions, are not run for this window.
                MessageBox.Show(ee.Message);
            }
        }

        #region Private Function

        /// <summary>
        /// Sets the material number shown on each of the sixteen bucket slots: eight automatic
        /// panels and eight buckets of the manual panel. It uses one table and changes the view
        /// filter for each slot.
        /// </summary>
        private void BindBucketsInfo()
        {
            try
            {
                AutoScale.BLL.Forms.B_ManualScale bManualScale = new BLL.Forms.B_ManualScale();
                // Every panel reads from one table fetched once. The filter is reset before each
                // lookup. If no row matches, the material number is an empty string.
                System.Data.DataTable dt = bManualScale.GetBucketsInfo();
                System.Data.DataView dv = new System.Data.DataView(dt);

                // BucketNo is compared as text and MachineID as a number. MachineID 0 holds the
                // manual scale's eight buckets.
                dv.RowFilter = "BucketNo='1' and MachineID=1";
                // If several rows match a filter, the first row in the view's order supplies the
                // part number.
                mas01.MaterialNo = dv.Count > 0 ? dv[0]["PartNo"].ToString() : "";

                dv.RowFilter = "BucketNo='2' and MachineID=2";
                mas02.MaterialNo = dv.Count > 0 ? dv[0]["PartNo"].ToString() : "";

                dv.RowFilter = "BucketNo='3' and MachineID=3";
                mas03.MaterialNo = dv.Count > 0 ? dv[0]["PartNo"].ToString() : "";

                dv.RowFilter = "BucketNo='4' and MachineID=4";
                mas04.MaterialNo = dv.Count > 0 ? dv[0]["PartNo"].ToString() : "";

                dv.RowFilter = "BucketNo='5' and MachineID=5";
                mas05.MaterialNo = dv.Count > 0 ? dv[0]["PartNo"].ToString() : "";

                dv.RowFilter = "BucketNo='6' and MachineID=6";
                mas06.MaterialNo = dv.Count > 0 ? dv[0]["PartNo"].ToString() : "";

                dv.RowFilter = "BucketNo='7' and MachineID=7";
                mas07.MaterialNo = dv.Count > 0 ? dv[0]["PartNo"].ToString() : "";

                dv.RowFilter = "BucketNo='8' and MachineID=8";
                mas08.MaterialNo = dv.Count > 0 ? dv[0]["PartNo"].ToString() : "";


                // The manual panel's eight buckets come from the same table under MachineID 0 and
                // fill MaterialNo1 to MaterialNo8 in order.
                dv.RowFilter = "BucketNo='1' and MachineID=0";
                MWS1.MaterialNo1 = dv.Count > 0 ? dv[0]["PartNo"].ToString() : "";

                dv.RowFilter = "BucketNo='2' and MachineID=0";
                MWS1.MaterialNo2 = dv.Count > 0 ? dv[0]["PartNo"].ToString() : "";

                dv.RowFilter = "BucketNo='3' and MachineID=0";
                MWS1.MaterialNo3 = dv.Count > 0 ? dv[0]["PartNo"].ToString() : "";

                dv.RowFilter = "BucketNo='4' and MachineID=0";
                MWS1.MaterialNo4 = dv.Count > 0 ? dv[0]["PartNo"].ToString() : "";

                dv.RowFilter = "BucketNo='5' and MachineID=0";
                MWS1.MaterialNo5 = dv.Count > 0 ? dv[0]["PartNo"].ToString() : "";

                dv.RowFilter = "BucketNo='6' and MachineID=0";
                MWS1.MaterialNo6 = dv.Count > 0 ? dv[0]["PartNo"].ToString() : "";

                dv.RowFilter = "BucketNo='7' and MachineID=0";
                MWS1.MaterialNo7 = dv.Count > 0 ? dv[0]["PartNo"].ToString() : "";

                dv.RowFilter = "BucketNo='8' and MachineID=0";
                MWS1.MaterialNo8 = dv.Count > 0 ? dv[0]["PartNo"].ToString() : "";
            }
            catch (Exception ex)
            { MessageBox.Show(ex.Message); }

        }


        /// <summary>
        /// 绑定工单安排
        /// </summary>
        private void bindWOSchedule()
        {
            try
            {
                // The query runs on a worker thread and only the UI update is sent to the
                // dispatcher. Exceptions inside DoWork are never caught here.
                System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
                worker.DoWork += (object send, System.ComponentModel.DoWorkEventArgs args) =>
                {
                    // The business object, query and view are created inside DoWork, so the
                    // database call runs off the UI thread.
                    AutoScale.BLL.Forms.B_ManualScale bManualScale = new BLL.Forms.B_ManualScale();
                    System.Data.DataTable dt = bManualScale.GetWOSchedule();
                    System.Data.DataView dv = new System.Data.DataView(dt);

                    GridMWS.Dispatcher.Invoke(new Action(() =>
                    {
                        // The text of all three slots is cleared first, so a schedule with fewer
                        // than three manual-scale orders does not keep old work order numbers.
                        MWS1.WO1_Value = "";
                        MWS1.WO1_Batch = "";

                        MWS1.WO2_Value = "";
                        MWS1.WO2_Batch = "";

                        MWS1.WO3_Value = "";
                        MWS1.WO3_Batch = "";

                        // Filtering and sorting happen on the UI thread. Finished orders (3) come
                        // first, then running (2) and waiting (1). Only the first three rows are
                        // shown. Slots without a row keep their earlier colour but get empty text.
                        dv.RowFilter = "MachineID=0";
                        dv.Sort = "OrderState desc";

                        // The loop visits every row, but only indexes 0, 1 and 2 have cases. For
                        // example, five rows with states 3, 2, 1, 1, 1 show slot 1 as finished,
                        // slot 2 as running and slot 3 as waiting, and the last two rows change
                        // nothing.
                        for (int i = 0; i < dv.Count; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    MWS1.WO1_Value = dv[i]["WorkOrderNo"].ToString();
                                    MWS1.WO1_Batch = dv[i]["BatchNum"].ToString();
                                    // An OrderState other than 1–3 leaves the previous colour in
                                    // place.
                                    switch (dv[i]["OrderState"].ToString())
                                    {
                                        case "3":
                                            MWS1.WO1_Color = UserControls.uc.WoScheduleColor.Finished;
                                            break;
                                        case "2":
                                            MWS1.WO1_Color = UserControls.uc.WoScheduleColor.Running;
                                            break;
                                        case "1":
                                            MWS1.WO1_Color = UserControls.uc.WoScheduleColor.Waiting;
                                            break;
                                    }
                                    break;
                                case 1:
                                    MWS1.WO2_Value = dv[i]["WorkOrderNo"].ToString();
                                    MWS1.WO2_Batch = dv[i]["BatchNum"].ToString();
                                    switch (dv[i]["OrderState"].ToString())
                                    {
                                        case "3":
                                            MWS1.WO2_Color = UserControls.uc.WoScheduleColor.Finished;
                                            break;
                                        case "2":
                                            MWS1.WO2_Color = UserControls.uc.WoScheduleColor.Running;
                                            break;
                                        case "1":
                                            MWS1.WO2_Color = UserControls.uc.WoScheduleColor.Waiting;
                                            break;
                                    }
                                    break;
                                case 2:
                                    MWS1.WO3_Value = dv[i]["WorkOrderNo"].ToString();
                                    MWS1.WO3_Batch = dv[i]["BatchNum"].ToString();
                                    switch (dv[i]["OrderState"].ToString())
                                    {
                                        case "3":
                                            MWS1.WO3_Color = UserControls.uc.WoScheduleColor.Finished;
                                            break;
                                        case "2":
                                            MWS1.WO3_Color = UserControls.uc.WoScheduleColor.Running;
                                            break;
                                        case "1":
                                            MWS1.WO3_Color = UserControls.uc.WoScheduleColor.Waiting;
                                            break;
                                    }
                                    break;
                            }

                        }
                    }));
                };
                // Returns immediately. Callers such as the work order actions continue before the
                // schedule has been reloaded.
                worker.RunWorkerAsync();
            }
            catch (Exception ex)
            { MessageBox.Show(ex.Message); }
        }

        /// <summary>
        /// 菜单点击，更改界面
        /// </summary>
        /// <param name="MenuCode"></param>
        private void Menu1_AfterMenuClick(string MenuCode)
        {
            // Shared refresh entry for menu dialogs. "MaterialAndBucket" reloads all sixteen
            // material numbers through GridSWS's dispatcher, which runs inline when already on the
            // UI thread. "BucketStock" reloads the stock of all eight automatic panels. Any other
            // code does nothing.
            switch (MenuCode)
            {
                case "MaterialAndBucket":
                    GridSWS.Dispatcher.Invoke(new Action(() =>
                    {
                        BindBucketsInfo();
                    }));
                    break;
                case "BucketStock":
                    mas01.GetMaterialStock();
                    mas02.GetMaterialStock();
                    mas03.GetMaterialStock();
                    mas04.GetMaterialStock();
                    mas05.GetMaterialStock();
                    mas06.GetMaterialStock();
                    mas07.GetMaterialStock();
                    mas08.GetMaterialStock();
                    break;
            }
        }

        /// <summary>
        /// 菜单更改
        /// </summary>
        /// <param name="MenuCode"></param>
        private void Menu1_ChangeLang(string MenuCode)
        {
        }

        /// <summary>
        /// 切单检查
        /// </summary>
        /// <returns></returns>
        private bool CheckSwitchWO(string WO, int BucketNo)
        {
            try
            {
                BLL.AWS.B_WorkOrder bWorkOrder = new BLL.AWS.B_WorkOrder();
                //验证
                if (string.IsNullOrEmpty(WO))
                {
                    System.Windows.MessageBox.Show("当前无工单在生产");
                    return false;
                }
                // The bucket number selects which machine's switch candidate is fetched. The
                // manual scale passes 0.
                System.Data.DataTable dt = bWorkOrder.GetSwitchWorkOrder(BucketNo);

                int id = 0;
                int swid = 0;
                // Only the first row of the switch query is used. With no row, nothing is
                // switched.
                if (dt.Rows.Count > 0)
                {
                    // Both columns are parsed with int.Parse, so a non-numeric value throws
                    // FormatException, which the caller shows as a message.
                    id = int.Parse(dt.Rows[0]["id"].ToString());
                    swid = int.Parse(dt.Rows[0]["SortID"].ToString());
                }
                else
                {
                    System.Windows.MessageBox.Show("无新工单需要插单");
                    return false;
                }

                //添加插单记录
                bWorkOrder.SwitchWorkOrder(WO, id, swid);
                return true;
            }
            catch { throw; }
        }

        /// <summary>
        /// 切单
        /// </summary>
        private void MWS_SwitchWorkOrder()
        {
            try
            {

                if (System.Windows.MessageBox.Show("确定插单?", "Message", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == MessageBoxResult.No)
                    return;
                // Metering stops only when the switch record was written. The schedule is
                // refreshed either way.
                if (CheckSwitchWO(M1.workOrderFormula.WorkOrderNo, 0))
                    M1.MeteringStop();
                bindWOSchedule();
            }
            catch (Exception ee)
            {
                System.Windows.MessageBox.Show(ee.Message);
            }
        }

        /// <summary>
        /// 强制结束
        /// </summary>
        private void MWS_ForceEndingWorkOrder()
        {
            try
            {
                if (System.Windows.MessageBox.Show("确定结束正在生产的工单?", "Message", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == MessageBoxResult.No)
                    return;
                BLL.AWS.B_WorkOrder bWorkOrder = new BLL.AWS.B_WorkOrder();
                // Bucket/machine 0 is the manual scale. The order is ended in the database before
                // metering stops, so a throw leaves metering running.
                bWorkOrder.EndWorkOrderForManualScale(0);
                M1.MeteringStop();
                bindWOSchedule();
            }
            catch (Exception ee)
            {
                System.Windows.MessageBox.Show(ee.Message);
            }
        }

        #endregion

        #region Manual Weighing Barcode

        /// <summary>
        /// 开启用户服务手工称条码管理
        /// </summary>
        private void scan()
        {
            try
            {
                string[] ss = SysteSetting.ScanBarcodeCOM.Split(',');
                // The setting must hold at least five comma-separated fields: port, baud rate,
                // parity, data bits and stop bits. Parity and StopBits are cast from their integer
                // values. With fewer fields, barcode scanning is silently not started.
                if (ss.Count() < 5) return;
                // Example: "COM3,9600,0,8,1" gives port COM3, 9600 baud, Parity.None (0), 8 data
                // bits and StopBits.One (1). A non-numeric field makes int.Parse throw, which the
                // catch below shows and logs.
                nrs = new NetRs232(ss[0], int.Parse(ss[1]), (System.IO.Ports.Parity)int.Parse(ss[2]), int.Parse(ss[3]), (System.IO.Ports.StopBits)int.Parse(ss[4]));
                nrs.DataReceived += nrs_DataReceived;
                // The Open result is not checked. A failed open leaves nrs with no incoming data
                // and shows no message.
                bool r = nrs.Open();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }

        }

        /// <summary>
        /// 收到扫码服务器返回扫码数据的事件
        /// </summary>
        private void nrs_DataReceived(object sender, string data)
        {
            try
            {
                QueryBarcode(data);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);//记录异常日志
            }
        }

        /// <summary>
        /// 验证扫码数据
        /// </summary>
        private void QueryBarcode(string data)
        {
            // The alarm record is prepared before validation with the raw barcode and group "E3".
            // Only AlarmCode and AlarmMsg are filled in later, by the branches that reject the
            // scan.
            AlarmModel alarmModel = new AlarmModel();
            alarmModel.AlarmNote = data;
            alarmModel.AlarmGroup = "E3";
            try
            {
                BLL.B_MainForm MainForm = new BLL.B_MainForm();

                // r is either one of the rejection codes handled by the cases below or, in the
                // default branch, the bucket number the barcode belongs to.
                int r = MainForm.IsValidBarcode(data);
                switch (r)
                {

                    case 91://原料条码不存在
                        // The code is written to the controllers before the dialog opens.
                        // Dispatcher.Invoke blocks this thread until the modal dialog is closed,
                        // so the alarm is stored only after the operator dismisses it.
                        WriteScanData(r);
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                       {
                           // The dialog text is the code plus a localized resource string.
                           // FindResource throws if the key is missing, and the exception reaches
                           // nrs_DataReceived.
                           new WMsgBox("ALARM", "91: " + Application.Current.FindResource("A0011").ToString(), true).ShowDialog();
                       }));
                        alarmModel.AlarmCode = "91";
                        alarmModel.AlarmMsg = "A0011";
                        break;
                    case 92://原料条码张数不足
                        WriteScanData(r);
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            new WMsgBox("ALARM", "92: " + Application.Current.FindResource("A0012").ToString(), true).ShowDialog();
                        }));
                        alarmModel.AlarmCode = "92";
                        alarmModel.AlarmMsg = "A0012";
                        break;
                    case 93://已经使用过该条码
                        WriteScanData(r);
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            new WMsgBox("ALARM", "93: " + Application.Current.FindResource("A0013").ToString(), true).ShowDialog();
                        }));
                        alarmModel.AlarmCode = "93";
                        alarmModel.AlarmMsg = "A0013";
                        break;
                    case 94://物料已停用
                        WriteScanData(r);
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            new WMsgBox("ALARM", "94: " + Application.Current.FindResource("A0014").ToString(), true).ShowDialog();
                        }));
                        alarmModel.AlarmCode = "94";
                        alarmModel.AlarmMsg = "A0014";
                        break;
                    // The 91–94 cases above are rejections, and any other result counts as valid.
                    // Exactly one locked bucket must match r before stock is added. With zero
                    // locked buckets, r is only echoed to the controllers.
                    default:
                        // These counters are fields that are reset on every scan. They are filled
                        // inside the UI-thread Invoke below and read after it returns.
                        // Dispatcher.Invoke is synchronous, so the counts are complete before the
                        // checks run.
                        OpenedBucketQty = 0;
                        OpenedBucketNo = 0;
                        // One list is reused for every log entry. It is cleared before each Add,
                        // so each WriteReadmeLog call receives exactly one line.
                        List<string> lt = new List<string>();

                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            // The cast assumes every child of GridSWS is a ManualAutoScale. Adding
                            // any other control to that grid would throw here.
                            foreach (ManualAutoScale v in GridSWS.Children)
                            {
                                // Only panels whose attribute reports the bucket as locked count
                                // as open. All eight panels are checked on each scan.
                                if (v.manualAutoScaleAttribute.BucketIsLock)
                                {
                                    lt.Clear();
                                    lt.Add(string.Format("扫原料条码入桶库存，料桶{0}已锁", v.BucketNo));
                                    Log.GetIns().WriteReadmeLog(lt, Log.LogType.ManualScaling);
                                    OpenedBucketQty++;
                                    // If several buckets are locked, this keeps only the last one
                                    // seen. The branch for more than one open lid rejects that
                                    // case before the number is used.
                                    OpenedBucketNo = int.Parse(v.BucketNo);
                                }
                            }
                            
                            lt.Clear();
                            lt.Add(string.Format("扫原料条码入桶库存，料桶打开个数{0},桶号为{1}", OpenedBucketQty, OpenedBucketNo));
                            Log.GetIns().WriteReadmeLog(lt, Log.LogType.ManualScaling);
                        }));

                        // Three outcomes follow. Two or more locked buckets give code 96. Exactly
                        // one gives either 95 or a stock-in. None just echoes r.
                        if (OpenedBucketQty > 1)
                        {
                            // Code 96, more than one lid open, is reported to the controllers and
                            // shown as a dialog. It is not stored as an alarm because
                            // alarmModel.AlarmCode stays empty.
                            WriteScanData(96);
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                new WMsgBox("ALARM", "96:多个桶盖被打开", true).ShowDialog();
                            }));
                        }
                        else if (OpenedBucketQty == 1)
                        {
                            // For a valid barcode, r is the bucket number the barcode belongs to,
                            // which is why it is compared with the open bucket number. For
                            // example, a scan returning 3 while bucket 6 is the only open lid
                            // gives code 95.
                            if (r != OpenedBucketNo)
                            {
                                WriteScanData(95);//打开的桶号与扫相应物料桶号不同
                                Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    new WMsgBox("ALARM", "95: " + Application.Current.FindResource("A0015").ToString(), true).ShowDialog();
                                }));
                                alarmModel.AlarmCode = "95";
                                alarmModel.AlarmMsg = "A0015";
                            }
                            else
                            {
                                // On a match, the bucket number itself is written as the result
                                // code, so the scan servers receive the open bucket's number.
                                WriteScanData(r);
                                lt.Clear();
                                lt.Add(string.Format("扫原料条码入桶库存，LED屏显示{0}",OpenedBucketNo));
                                Log.GetIns().WriteReadmeLog(lt, Log.LogType.ManualScaling);
                                // Stock is added only after the result has been written to the
                                // controllers and logged. If the database call throws, the
                                // controllers have already received the bucket number.
                                MainForm.AddBarcodeToBucketForManualScale(data);
                                lt.Clear();
                                lt.Add("扫原料条码入桶库存，4口4/手工磅添加条码资料入桶，执行成功");
                                Log.GetIns().WriteReadmeLog(lt, Log.LogType.ManualScaling);
                                // Only the panel of the open bucket reloads its stock. A bucket
                                // number outside 1 to 8 refreshes no panel, but the success log
                                // and dialog below still run.
                                switch (OpenedBucketNo)
                                {
                                    case 1:
                                        mas01.GetMaterialStock();
                                        break;
                                    case 2:
                                        mas02.GetMaterialStock();
                                        break;
                                    case 3:
                                        mas03.GetMaterialStock();
                                        break;
                                    case 4:
                                        mas04.GetMaterialStock();
                                        break;
                                    case 5:
                                        mas05.GetMaterialStock();
                                        break;
                                    case 6:
                                        mas06.GetMaterialStock();
                                        break;
                                    case 7:
                                        mas07.GetMaterialStock();
                                        break;
                                    case 8:
                                        mas08.GetMaterialStock();
                                        break;
                                }
                                lt.Clear();
                                lt.Add(string.Format("扫原料条码入桶库存，桶号{0}存量刷新成功", OpenedBucketNo));
                                Log.GetIns().WriteReadmeLog(lt, Log.LogType.ManualScaling);
                                // The success dialog uses resource A0047 as its title and shows
                                // the barcode. It is modal, so this thread waits until the
                                // operator closes it.
                                Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    lt.Clear();
                                    lt.Add(string.Format("扫原料条码入桶库存，原料条码{0}存量入桶成功", data));
                                    Log.GetIns().WriteReadmeLog(lt, Log.LogType.ManualScaling);
                                    new WMsgBox(Application.Current.FindResource("A0047").ToString(), data).ShowDialog();
                                }));//扫原料条码入桶库存成功
                            }
                        }
                        else
                        {
                            WriteScanData(r);
                        }
                        break;
                }
                // Only rejections that set AlarmCode (91–95) are persisted. Valid scans and code
                // 96 leave it empty and are not logged as alarms.
                if (!string.IsNullOrEmpty(alarmModel.AlarmCode))
                    MainForm.AddAlarmLog(alarmModel);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 返回扫描条码的验证结果码 r=99/<5/91/92/93/94
        /// </summary>
        private void WriteScanData(int i)
        {
            try
            {
                // This throws a NullReferenceException if FoolProofing was not "Y", because gg1
                // and gg2 are then never set. The exception is caught and logged below.
                Device d1 = gg1.listDevices.Where(p => p.Title == "BarcodeScanComplete").FirstOrDefault();
                Device d2 = gg1.listDevices.Where(p => p.Title == "BucketOpenNo").FirstOrDefault();
                Device d3 = gg2.listDevices.Where(p => p.Title == "BarcodeScanComplete").FirstOrDefault();
                Device d4 = gg2.listDevices.Where(p => p.Title == "BucketOpenNo").FirstOrDefault();
                
                // The first point is the scan-complete flag. The second is the result code,
                // converted by Convert10To16 with width 4. Both arrays carry the same code and
                // differ only in which group's addresses they use.
                string[,] data = { { d1.IO_Address, "1" }, { d2.IO_Address, new Function().Convert10To16(i, 4) } };
                string[,] data1 = { { d3.IO_Address, "1" }, { d4.IO_Address, new Function().Convert10To16(i, 4) } };


                // Results 1 to 4 are written to both scan servers. Every other code, including 91
                // to 96 and bucket numbers above 4, goes only to the second server. The upstream
                // server handles buckets 1 to 4 and the downstream server handles 5 to 8, matching
                // how mas01..mas04 and mas05..mas08 are split.
                if (i <= 4)
                {
                    //上游服务验证结果
                    fpBarcodeWrite11.WriteMixedData(ds1.IP, int.Parse(ds1.Port), ds1.StationNo, CommandCode.Write_M_TimeOut,data);
                }
                //下游服务验证结果
                fpBarcodeWrite21.WriteMixedData(ds2.IP, int.Parse(ds2.Port), ds2.StationNo, CommandCode.Write_M_TimeOut, data1);

                // Clearing WaitingScan lets a pending one-to-four-second wait in a completion
                // handler end early. That skips the write-back of 0, because a new result has
                // already been written.
                WaitingScan = false;
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, Log.LogType.System);
            }
        }

        /// <summary>
        /// 上游扫码服务器写入1后，需要写回0，保证下次系统写入1时，扫码服务器能识别出来
        /// </summary>
        private void fpBarcodeWrite11_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // The handlers react only when the first written point holds "0". The wait loop checks
            // WaitingScan once a second for up to four seconds. If no new scan result arrives in
            // that time, the ready bit and bucket number are reset to 0.
            if (pointValue[pointValue.Keys.First()] == "0")
            {
                // The flag is raised before the wait starts. A WriteScanData call during the wait
                // clears it. For example, a new result written 2.5 seconds in ends the loop at its
                // next check, and no reset is written.
                WaitingScan = true;
                Task t = new Task(() =>
                {
                    // Checks the flag up to four times, each check followed by a one-second sleep,
                    // so the wait lasts at most about four seconds.
                    for (int i = 0; i < 4; i++)
                    {
                        if (!WaitingScan) break;
                        System.Threading.Thread.Sleep(1000);
                    }
                });
                try
                {
                    t.Start();
                    // Wait blocks the thread that raised the completion event for up to about four
                    // seconds.
                    t.Wait();
                }
                finally
                {
                    // The task has completed after Wait, so disposing it here is allowed.
                    if (t != null) t.Dispose();
                }
                // Still true means no new result was written during the wait, so the points are
                // cleared. False means a newer result is in place and must not be overwritten.
                if (WaitingScan)
                {
                    Device d1 = gg1.listDevices.Where(p => p.Title == "BarcodeScanComplete").FirstOrDefault();
                    Device d2 = gg1.listDevices.Where(p => p.Title == "BucketOpenNo").FirstOrDefault();
                    
                    // The value 0 clears the scan-complete bit, so the scan server sees the next
                    // write of 1 as a new edge.
                    string[,] data = { { d1.IO_Address, "0" }, { d2.IO_Address, new Function().Convert10To16(0, 4) }};

                    // Goes through the reset-only writer, which has no completion handler, so this
                    // write does not start another cycle.
                    fpBarcodeWrite12.WriteMixedData(ds1.IP, int.Parse(ds1.Port), ds1.StationNo, CommandCode.Write_M_TimeOut, data);
                }
            }
        }

        /// <summary>
        /// 下游扫码服务器写入1后，需要写回0，保证下次系统写入1时，扫码服务器能识别出来
        /// </summary>
        private void fpBarcodeWrite21_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // Downstream reset. It shares WaitingScan with the upstream handler, so a single new
            // result ends the waits in both handlers at once.
            if (pointValue[pointValue.Keys.First()] == "0")
            {
                WaitingScan = true;
                Task t = new Task(() =>
                {
                    for (int i = 0; i < 4; i++)
                    {
                        if (!WaitingScan) break;
                        System.Threading.Thread.Sleep(1000);
                    }
                });
                try
                {
                    t.Start();
                    t.Wait();
                }
                finally
                {
                    if (t != null) t.Dispose();
                }
                if (WaitingScan)
                {
                    // This mirrors the upstream handler but uses gg2, ds2 and fpBarcodeWrite22.
                    Device d1 = gg2.listDevices.Where(p => p.Title == "BarcodeScanComplete").FirstOrDefault();
                    Device d2 = gg2.listDevices.Where(p => p.Title == "BucketOpenNo").FirstOrDefault();

                    string[,] data1 = { { d1.IO_Address, "0" }, { d2.IO_Address, new Function().Convert10To16(0, 4) } };

                    fpBarcodeWrite22.WriteMixedData(ds2.IP, int.Parse(ds2.Port), ds2.StationNo, CommandCode.Write_M_TimeOut, data1);
                }
            }
        }
        #endregion


        /// <summary>
        /// 运行按钮动作
        /// </summary>
        private void MWS1_MachineRun()
        {
            try
            {
                //如果IO通讯异常
                if (cs03 == null) return;
                // Run is ignored while the manual scale's controller is offline or metering is
                // already running.
                if (!cs03.plcConnectionState.PLCState) return;
                if (M1 != null)
                {
                    if (!M1.meterFlag.Metering)
                    {
                        // Repeated presses while metering is running are ignored by the check
                        // above, so RunMetering is not called twice for one run.
                        M1.RunMetering();
                    }
                }
            }
            catch (Exception ee)
            {
                System.Windows.MessageBox.Show(ee.Message);
            }
        }

        #region New Menu Function

        /// <summary>
        /// Registers the authority delegates, loads the menu, logs in, and then sets which of the
        /// two barcode-related menus is visible. Errors are shown with full detail.
        /// </summary>
        private void WindowRendered(object sender, EventArgs e)
        {
            try
            {
                // Both the check delegate and the init delegate are routed to the same method,
                // deleg1.
                bu.SetFormAuthCheckDelegentEvent(new UserAuthority.DAL.D_Api.DelegEvent(deleg1));

                bu.SetFormAuthInitDelegentEvent(new UserAuthority.DAL.D_Api.DelegEvent(deleg1));

                Menu1.MenuLoad();
                // Menus are loaded before login so that GetMenu can find M007 and M041 afterwards.
                bu.Login();

                System.Windows.Controls.MenuItem mu1 = bu.GetMenu("M007");//Sys_Menu_Tool_MaterialAndBarcodeCreate
                if (mu1 != null)
                {
                    // The raw-barcode menu shows only with FoolProofing on. M041 is shown exactly
                    // when it is off, so the two are mutually exclusive.
                    mu1.Visibility = Mtd.FoolProofing != true ? Visibility.Collapsed : Visibility.Visible;
                }

                System.Windows.Controls.MenuItem mu2 = bu.GetMenu("M041");
                if (mu2 != null)
                {
                    mu2.Visibility = Mtd.FoolProofing != true ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            catch (Exception ee)
            {
                // ToString includes the exception type and stack trace, unlike the Message-only
                // boxes used elsewhere.
                System.Windows.MessageBox.Show(ee.ToString());
            }
        }

        private void deleg1(string[] p)
        {
            try
            {
                List<AuthModel> list1 = bu.GetAuthByMenuNo("M037");

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Maps a menu code to an action. Most codes open a modal dialog, and code placed after
        /// ShowDialog runs only once that dialog is closed. Codes with empty cases, and codes not
        /// listed, do nothing. Any exception is shown with full detail.
        /// </summary>
        private void MenuClickEvent(string pMenuNo, List<AuthModel> pListAuth)
        {
            try
            {
                switch (pMenuNo)
                {
                    case "M001":
                        break;
                    case "M003":
                        //菜单——>基础数据——>物料及桶号
                        AutoScale.Forms.frm_MaterialAndBucket usWin = new AutoScale.Forms.frm_MaterialAndBucket();
                        usWin.listAuthModel = pListAuth;
                        // On close, the bucket material numbers are reloaded from the database.
                        usWin.doDelegCommon += new Forms.frmTemplates.FrmTemp.DelegCommon((string[] p) => { Menu1_AfterMenuClick("MaterialAndBucket"); });
                        usWin.ShowDialog();
                        break;

                    case "M004":
                        //菜单——>基础数据——>配方维护
                        AutoScale.Forms.frm_Formula usWin1 = new AutoScale.Forms.frm_Formula();
                        usWin1.ShowDialog();
                        break;
                    case "M005":
                        //菜单——>基础数据——>退出系统
                        System.Windows.Application.Current.MainWindow.Close();
                        break;
                    case "M006":
                        break;
                    case "M007":
                        //菜单——>条码工具——>原料条码
                        AutoScale.Forms.frm_MaterialBarcode usWin2 = new AutoScale.Forms.frm_MaterialBarcode();
                        usWin2.ShowDialog();
                        break;
                    case "M008":
                        //菜单——>条码工具——>库存调整
                        AutoScale.Forms.frm_BucketStockAdjust usWin3 = new AutoScale.Forms.frm_BucketStockAdjust();
                        // After a stock adjustment, all eight bucket stock panels are refreshed.
                        usWin3.doDelegCommon += new Forms.frmTemplates.FrmTemp.DelegCommon((string[] p) => { Menu1_AfterMenuClick("BucketStock"); });
                        // ShowDialog blocks until the adjustment dialog closes. The stock refresh
                        // runs only when the dialog raises doDelegCommon.
                        usWin3.ShowDialog();
                        break;
                    case "M009":
                        break;
                    case "M010":
                        //菜单——>生产作业——>工单安排
                        AutoScale.Forms.frm_WorkOrder usWin11 = new AutoScale.Forms.frm_WorkOrder();
                        usWin11.ShowDialog();
                        break;
                    case "M011":
                        //菜单——>生产作业——>完成工单
                        AutoScale.Forms.frm_FinishWorkOrder usWin12 = new AutoScale.Forms.frm_FinishWorkOrder();
                        usWin12.ShowDialog();
                        break;
                    case "M012":
                        break;
                    case "M013":
                        //菜单——>报表统计——>称量记录查询
                        AutoScale.Forms.frm_Rpt_WeighingRecord usWin1_1 = new AutoScale.Forms.frm_Rpt_WeighingRecord();
                        usWin1_1.ShowDialog();
                        break;
                    case "M014":
                        //菜单——>报表统计——>称量条码查询
                        AutoScale.Forms.frm_WeighingBarcode usWin1_1_1_1 = new AutoScale.Forms.frm_WeighingBarcode();
                        usWin1_1_1_1.ShowDialog();
                        break;
                    case "M015":
                        //菜单——>报表统计——>报警日志查询
                        AutoScale.Forms.frm_Rpt_ErrorLog usWin1_1_1_1_1 = new AutoScale.Forms.frm_Rpt_ErrorLog();
                        usWin1_1_1_1_1.ShowDialog();
                        break;
                    case "M016":
                        //菜单——>报表统计——>库存调整查询
                        AutoScale.Forms.frm_Rpt_BucketStockAdjust usWin1_1_1_2 = new AutoScale.Forms.frm_Rpt_BucketStockAdjust();
                        usWin1_1_1_2.ShowDialog();
                        break;
                    case "M017":
                        //菜单——>报表统计——>工单成本分析
                        AutoScale.Forms.frm_Rpt_WorkOrderCostAnalysis usWin1_1_1_3 = new AutoScale.Forms.frm_Rpt_WorkOrderCostAnalysis();
                        usWin1_1_1_3.ShowDialog();
                        break;
                    case "M018":
                        //菜单——>报表统计——>原料条码入桶查询
                        AutoScale.Forms.frm_Rpt_BucketStockInRecord usWin1_1_1_4 = new AutoScale.Forms.frm_Rpt_BucketStockInRecord();
                        usWin1_1_1_4.ShowDialog();
                        break;
                    case "M019":
                        break;
                    case "M020":
                        //菜单——>报表统计——>手工称料查询
                        AutoScale.Forms.frm_Rpt_ManualWeighingInquiry usWin1_1_1_5 = new AutoScale.Forms.frm_Rpt_ManualWeighingInquiry();
                        usWin1_1_1_5.ShowDialog();
                        break;
                    case "M021":
                        break;
                    case "M022":
                        //菜单——>系统维护——>修改操作员密码
                        UserAuthority.FormsStyle2.frm_UserChangePassword fm1 = new UserAuthority.FormsStyle2.frm_UserChangePassword();
                        fm1.ShowDialog();
                        break;
                    case "M023":
                        break;
                    case "M024":
                        //菜单——>系统维护——>中文简体
                        UserAuthority.Common.Mtd.Language = "zh-CN";
                        Menu1._changeLanguage("zh-CN");
                        break;
                    case "M025":
                        //菜单——>系统维护——>中文繁体
                        UserAuthority.Common.Mtd.Language = "zh-TW";
                        Menu1._changeLanguage("zh-TW");
                        break;
                    case "M026":
                        //菜单——>系统维护——>English
                        UserAuthority.Common.Mtd.Language = "en-US";
                        Menu1._changeLanguage("en-US");
                        break;
                    case "M027":
                        //菜单——>系统维护——>Bahasa Indonesia
                        UserAuthority.Common.Mtd.Language = "id-ID";
                        Menu1._changeLanguage("id-ID");
                        break;
                    case "M028":
                        //菜单——>系统维护——>Tiếng Việt
                        UserAuthority.Common.Mtd.Language = "vi-VN";
                        Menu1._changeLanguage("vi-VN");
                        break;
                    case "M029":
                        //菜单——>系统维护——>系统共用参数配置
                        if (Mtd.CommType == 0)
                        {
                            AutoScale.Forms.frm_SystemConfig usWin2_1_1_1 = new AutoScale.Forms.frm_SystemConfig();
                            usWin2_1_1_1.ShowDialog();
                        }
                        else if (Mtd.CommType == 1)
                        {
                            // "SystemConfig" and "FactoryParaConf" match no case in
                            // Menu1_AfterMenuClick, so this path does nothing.
                            Menu1_AfterMenuClick("SystemConfig");
                        }
                        break;
                    case "M030":
                        //菜单——>系统维护——>工厂参数及通讯配置
                        if (Mtd.CommType == 0)
                        {
                            // The factory dialog raises ModifyFactoryConfig when its settings
                            // change, and that event is routed into the shared menu refresh
                            // method.
                            AutoScale.Forms.frm_FactoryConfig usWin2_1_1_1_1 = new AutoScale.Forms.frm_FactoryConfig();
                            usWin2_1_1_1_1.ModifyFactoryConfig += new Forms.frm_FactoryConfig.ParamEventArgs(() => { Menu1_AfterMenuClick("FactoryParaConf"); });
                            usWin2_1_1_1_1.ShowDialog();
                        }
                        else if (Mtd.CommType == 1)
                        {
                            Menu1_AfterMenuClick("FactoryParaConf");
                        }
                        break;
                    case "M031":
                        //菜单——>系统维护——>启用用户验证
                        bu.Logout();
                        break;
                    case "M032":
                        //菜单——>系统维护——>停用用户验证
                        bu.Login();
                        break;
                    case "M033":
                        break;
                    case "M034":
                        //菜单——>系统维护——>用户组
                        UserAuthority.FormsStyle2.frm_UserGroup usWin2_2 = new UserAuthority.FormsStyle2.frm_UserGroup();
                        usWin2_2.ShowDialog();
                        break;
                    case "M035":
                        //菜单——>系统维护——>用户组权限
                        UserAuthority.FormsStyle2.frm_GroupAuthUserWinform usWin2_3 = new UserAuthority.FormsStyle2.frm_GroupAuthUserWinform();
                        usWin2_3.ShowDialog();
                        break;
                    case "M036":
                        break;
                    case "M037":
                        break;
                    case "M038":
                        //菜单——>系统维护——>用户资料
                        UserAuthority.FormsStyle2.frm_User usWin2_4 = new UserAuthority.FormsStyle2.frm_User();
                        usWin2_4.ShowDialog();
                        break;
                    case "M039":
                        //菜单——>系统维护——>用户别指派
                        UserAuthority.FormsStyle2.frm_UserGroupMapping usWin2_5 = new UserAuthority.FormsStyle2.frm_UserGroupMapping();
                        usWin2_5.ShowDialog();
                        break;
                    case "M040":
                        //菜单——>系统维护——>批量报工记录
                        AutoScale.Forms.frm_Rpt_BatchReport usWin2_6 = new Forms.frm_Rpt_BatchReport();
                        usWin2_6.ShowDialog();
                        break;
                    case "M041":
                        AutoScale.Forms.frm_TankStorageAdd usWin3_1 = new AutoScale.Forms.frm_TankStorageAdd();
                        // Like the stock adjustment dialog, closing this one refreshes all eight
                        // automatic panels' stock through the "BucketStock" code.
                        usWin3_1.doDelegCommon += new Forms.frmTemplates.FrmTemp.DelegCommon((string[] p) => { Menu1_AfterMenuClick("BucketStock"); });
                        usWin3_1.ShowDialog();
                        break;
                    case "M042":
                        //菜单——>系统维护——>数据初始化
                        UserAuthority.FormsStyle2.frm_Init usWin2_7 = new UserAuthority.FormsStyle2.frm_Init();
                        usWin2_7.ShowDialog();
                        break;
                    case "M043":
                        //菜单——>基础数据——>配方组维护
                        AutoScale.Forms.frm_FormulaGroup usWin2_4_1 = new AutoScale.Forms.frm_FormulaGroup();
                        usWin2_4_1.ShowDialog();
                        break;
                    case "M044":
                        //菜单——>系统维护——>MES接口记录
                        AutoScale.Forms.frm_MFG_InterfaceLog usWin2_8 = new AutoScale.Forms.frm_MFG_InterfaceLog();
                        usWin2_8.ShowDialog();
                        break;
                    case "M045":
                        //菜单——>系统维护——>数据备份还原
                        DataBackupRestore.PCDataBackRestore usWin2_9 = new DataBackupRestore.PCDataBackRestore(Mtd.Language);
                        usWin2_9.ShowDialog();
                        break;
                    case "M046":
                        //菜单——>基础数据——>物料管理
                        AutoScale.Forms.frm_Material usWin1_1_1_1_1_1_1 = new AutoScale.Forms.frm_Material();
                        usWin1_1_1_1_1_1_1.ShowDialog();
                        break;
                    case "M047":
                        //菜单——>报表统计——>资料分析
                        AutoScale.Forms.ReportsForms.frm_Rpt_DataAnalyse usWin3_1_1 = new Forms.ReportsForms.frm_Rpt_DataAnalyse();
                        usWin3_1_1.ShowDialog();
                        break;
                }
            }
            catch (Exception ee)
            {
                // The full exception text is shown, so a failure while opening any dialog is
                // reported but does not close this window.
                System.Windows.MessageBox.Show(ee.ToString());
            }
        }


        #endregion
    }
}
