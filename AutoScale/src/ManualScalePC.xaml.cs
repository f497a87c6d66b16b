/*
 * Drives a weighing-station window with eight automatic scales and one manual scale. It builds the
 * station objects, binds the manual one to the MWS1 control, and fills bucket materials and a
 * three-slot work-order schedule from the business layer. The schedule is refreshed on events and,
 * when MES exists, every 15 seconds. With the FoolProofing setting on, a background loop polls
 * both PLCs each second for open bucket lids, and barcodes from a serial scanner are checked
 * against that lid state before being bound to a bucket. Each scan result goes to the PLCs through
 * WriteScanData, and the write-complete handlers use the shared WaitingScan flag to clear the PLC
 * handshake if no new scan follows within about four seconds.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.IO.Ports;
using AutoScale.Business.Common.SystemClass;
using System.Windows.Controls;
using System.Linq;
using System.Configuration;
using System.Windows.Data;
using DeviceService;
using System.ComponentModel;

namespace AutoScale
{
    public partial class ManualScalePC : Window
    {
        /// <summary>
        /// Automatic stations keyed "1" to "8". The lid handlers and run methods treat 1 to 4 as
        /// belonging to the SWS1 PLC and 5 to 8 to SWS2.
        /// </summary>
        AutoScale.Business.StationUI.Manual.AutoScale a1;
        AutoScale.Business.StationUI.Manual.AutoScale a2;
        AutoScale.Business.StationUI.Manual.AutoScale a3;
        AutoScale.Business.StationUI.Manual.AutoScale a4;
        AutoScale.Business.StationUI.Manual.AutoScale a5;
        AutoScale.Business.StationUI.Manual.AutoScale a6;
        AutoScale.Business.StationUI.Manual.AutoScale a7;
        AutoScale.Business.StationUI.Manual.AutoScale a8;
        /// <summary>
        /// Manual station keyed "0". Its formula and meter flags drive the MWS1 control through the
        /// bindings set in the constructor, and work-order calls for it pass bucket or machine
        /// number 0.
        /// </summary>
        AutoScale.Business.StationUI.Manual.ManualScale M1;
        /// <summary>
        /// Connection states whose PLCState gates the run methods; cs03 is also the data context of
        /// M3State.
        /// </summary>
        AutoScale.Business.StationUI.Manual.ConnectionState cs01;
        AutoScale.Business.StationUI.Manual.ConnectionState cs02;
        AutoScale.Business.StationUI.Manual.ConnectionState cs03;
        /// <summary>
        /// Looked up once when the window is built, and FirstOrDefault yields null if no service
        /// has that name. Every later PLC read or write takes IP, Port and StationNo from these.
        /// </summary>
        Business.Common.SystemClass.DeviceService ds1 = LoadDeviceXml.listDeviceServices.Where(g => g.Name == "SWS1").FirstOrDefault();
        Business.Common.SystemClass.DeviceService ds2 = LoadDeviceXml.listDeviceServices.Where(g => g.Name == "SWS2").FirstOrDefault();
        /// <summary>
        /// Assigned only in the FoolProofing branch of Window_Loaded, so scan and WriteScanData
        /// rely on that branch having run.
        /// </summary>
        Business.Common.SystemClass.Group gg1;
        Business.Common.SystemClass.Group gg2;

        /// <summary>
        /// The two read instances poll lid status, one per PLC. write11 and write21 send a scan
        /// result and report completion, while write12 and write22 send the clearing write and have
        /// no completion handler attached.
        /// </summary>
        FatekProtocol fpBarcodeRead1;
        FatekProtocol fpBarcodeRead2;
        FatekProtocol fpBarcodeWrite11;
        FatekProtocol fpBarcodeWrite12;
        FatekProtocol fpBarcodeWrite21;
        FatekProtocol fpBarcodeWrite22;

        TcpTxRx.DR dr;

        /// <summary>
        /// Serial link to the barcode scanner, opened by scan; each string it receives goes to
        /// QueryBarcode.
        /// </summary>
        NetRs232 nrs;
        /// <summary>
        /// Number of lids reported with value "1" in the latest poll of each PLC. QueryBarcode adds
        /// the two to decide whether a scan is ambiguous.
        /// </summary>
        int OpenedBucketQty1 = 0;
        int OpenedBucketQty2 = 0;
        /// <summary>
        /// Bucket number of the last open lid seen in the latest poll of that PLC, reset to 0 when
        /// none of its lids is open.
        /// </summary>
        int OpenedBucketNo1 = 0;
        int OpenedBucketNo2 = 0;
        /// <summary>
        /// When false, the poll loop zeroes the matching open-lid count before each read, so that
        /// PLC adds nothing to the total.
        /// </summary>
        bool SWS1OnLine = true;
        bool SWS2OnLine = true;
        /// <summary>
        /// Shared by both write-complete handlers and WriteScanData. A handler sets it true and
        /// waits, and a new WriteScanData call sets it false to cancel the pending clear.
        /// </summary>
        bool WaitingScan = true;
        /// <summary>
        /// Creates all station and connection objects before any binding, because the bindings
        /// below take M1's workOrderFormula and meterFlag as their sources. The automatic stations
        /// get no bindings here.
        /// </summary>
        public ManualScalePC()
        {
            InitializeComponent();

            a1 = new AutoScale.Business.StationUI.Manual.AutoScale("1");
            a2 = new AutoScale.Business.StationUI.Manual.AutoScale("2");
            a3 = new AutoScale.Business.StationUI.Manual.AutoScale("3");
            a4 = new AutoScale.Business.StationUI.Manual.AutoScale("4");
            a5 = new AutoScale.Business.StationUI.Manual.AutoScale("5");
            a6 = new AutoScale.Business.StationUI.Manual.AutoScale("6");
            a7 = new AutoScale.Business.StationUI.Manual.AutoScale("7");
            a8 = new AutoScale.Business.StationUI.Manual.AutoScale("8");
            M1 = new AutoScale.Business.StationUI.Manual.ManualScale("0");

            cs01 = new AutoScale.Business.StationUI.Manual.ConnectionState("SWS1");
            cs02 = new AutoScale.Business.StationUI.Manual.ConnectionState("SWS2");
            cs03 = new AutoScale.Business.StationUI.Manual.ConnectionState("0");

            M3State.DataContext = cs03.plcConnectionState;

            // Binds five work-order fields of the manual station to MWS1 properties by path name.
            // A WPF binding with a path that does not match a source property fails without an
            // exception, so renaming a formula property blanks the display.
            BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xCurrentBatch, new Binding { Path = new PropertyPath("CurrentBatch"), Source = M1.workOrderFormula });
            BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xBatch, new Binding { Path = new PropertyPath("Batch"), Source = M1.workOrderFormula });
            BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xFormulaNo, new Binding { Path = new PropertyPath("ProductNo"), Source = M1.workOrderFormula });
            BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xSetValue, new Binding { Path = new PropertyPath("SetValue"), Source = M1.workOrderFormula });
            BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xRealScaleValue, new Binding { Path = new PropertyPath("RealScaleValue"), Source = M1.workOrderFormula });

            // Binds the overall metering flag plus one flag per bucket 1 to 8 of the manual
            // station, each to its own state property of MWS1.
            BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xScaleState, new Binding { Path = new PropertyPath("Metering"), Source = M1.meterFlag });
            BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xScaleState1, new Binding { Path = new PropertyPath("Metering_NO_01"), Source = M1.meterFlag });
            BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xScaleState2, new Binding { Path = new PropertyPath("Metering_NO_02"), Source = M1.meterFlag });
            BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xScaleState3, new Binding { Path = new PropertyPath("Metering_NO_03"), Source = M1.meterFlag });
            BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xScaleState4, new Binding { Path = new PropertyPath("Metering_NO_04"), Source = M1.meterFlag });
            BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xScaleState5, new Binding { Path = new PropertyPath("Metering_NO_05"), Source = M1.meterFlag });
            BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xScaleState6, new Binding { Path = new PropertyPath("Metering_NO_06"), Source = M1.meterFlag });
            BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xScaleState7, new Binding { Path = new PropertyPath("Metering_NO_07"), Source = M1.meterFlag });
            BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xScaleState8, new Binding { Path = new PropertyPath("Metering_NO_08"), Source = M1.meterFlag });
        }

        /// <summary>
        /// Starts the clock, hooks schedule refreshes and loads buckets and schedule, then
        /// optionally starts fool-proofing and MES reporting. An exception at any step skips the
        /// remaining steps and is shown in a message box.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                Menu1.MenuLoad();

                // Endless clock loop: each second it marshals onto the UI thread with Invoke and
                // writes the current date and time. The task is never stopped or awaited.
                Task t = new Task(() => { while (true) { GridTime.Dispatcher.Invoke(new Action(() => { DateTime dt = DateTime.Now; EquipDate.Text = dt.ToString("yyyy/MM/dd"); EquipTime.Text = dt.ToString("HH:mm:ss"); })); System.Threading.Thread.Sleep(1000); } });
                t.Start();


                // Work-order changes raised by the business layer trigger bindWOSchedule, which
                // runs its query off the UI thread.
                BLL.B_MainForm.RefreshWorkOrder += new BLL.B_MainForm.ParamEventArgs(() =>
                {
                    bindWOSchedule();
                });

                // Both initial loads run before the fool-proofing branch, so the screen is filled
                // even if that branch throws.
                BindBucketsInfo();
                bindWOSchedule();

                // Only the exact value "Y" turns fool-proofing on. If the key is absent, ToString
                // on null throws, the catch shows the message and the MES wiring below does not
                // run.
                if (ConfigurationManager.AppSettings["FoolProofing"].ToString() == "Y")
                {
                    // Read instances report lid states to the fpBarcodeRead handlers; of the write
                    // instances, only write11 and write21 report completion.
                    fpBarcodeRead1 = new FatekProtocol();
                    ((FatekProtocolYH)fpBarcodeRead1).ReadSeriesDataComplete += fpBarcodeRead1_ReadSeriesDataComplete;
                    fpBarcodeRead2 = new FatekProtocol();
                    ((FatekProtocolYH)fpBarcodeRead2).ReadSeriesDataComplete += fpBarcodeRead2_ReadSeriesDataComplete;
                    fpBarcodeWrite11 = new FatekProtocol();
                    ((FatekProtocolYH)fpBarcodeWrite11).WriteMixedDataComplete += fpBarcodeWrite11_WriteMixedDataComplete;
                    fpBarcodeWrite12 = new FatekProtocol();
                    fpBarcodeWrite21 = new FatekProtocol();
                    ((FatekProtocolYH)fpBarcodeWrite21).WriteMixedDataComplete += fpBarcodeWrite21_WriteMixedDataComplete;
                    fpBarcodeWrite22 = new FatekProtocol();

                    // scan and WriteScanData take the lid, scan-flag and bucket-number devices
                    // from these groups, so each PLC service must define a BucketsAndBarcode
                    // group.
                    gg1 = ds1.listGroups.Where(d => d.Name == "BucketsAndBarcode").FirstOrDefault();
                    gg2 = ds2.listGroups.Where(d => d.Name == "BucketsAndBarcode").FirstOrDefault();

                    // Opens the scanner and starts the one-second lid poll. It returns early,
                    // without either, if the port setting has fewer than five fields.
                    scan();
                };

                // With MES present, completed batches of all nine stations are reported and the
                // schedule is refreshed on a timer.
                if (Common.Mtd.MESExist)
                {
                    // Each completed batch is reported through a new BatchCompleteReporter instance, so no state
                    // is kept between reports.
                    this.a1.BatchComplete += (WorkOrderNo, Batch) => { new Forms.BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch); };
                    this.a2.BatchComplete += (WorkOrderNo, Batch) => { new Forms.BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch); };
                    this.a3.BatchComplete += (WorkOrderNo, Batch) => { new Forms.BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch); };
                    this.a4.BatchComplete += (WorkOrderNo, Batch) => { new Forms.BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch); };
                    this.a5.BatchComplete += (WorkOrderNo, Batch) => { new Forms.BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch); };
                    this.a6.BatchComplete += (WorkOrderNo, Batch) => { new Forms.BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch); };
                    this.a7.BatchComplete += (WorkOrderNo, Batch) => { new Forms.BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch); };
                    this.a8.BatchComplete += (WorkOrderNo, Batch) => { new Forms.BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch); };
                    this.M1.BatchComplete += (WorkOrderNo, Batch) => { new Forms.BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch); };

                    // Refreshes the schedule every 15 seconds for the life of the process. The
                    // first timed refresh comes 15 seconds after load, because one was already
                    // done above.
                    Task getRefreshingWorkOrders = new Task(() =>
                    {
                        while (true)
                        {
                            System.Threading.Thread.Sleep(15 * 1000);
                            bindWOSchedule();
                        }
                    });
                    getRefreshingWorkOrders.Start();

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Fills the eight material labels of MWS1 from one bucket query, reusing a single DataView
        /// and changing its RowFilter per bucket. It writes to the control directly, so callers on
        /// other threads must go through the dispatcher, as the menu handler does.
        /// </summary>
        private void BindBucketsInfo()
        {
            try
            {
                BLL.Forms.B_ManualScale bms = new BLL.Forms.B_ManualScale();
                System.Data.DataTable dt = bms.GetBucketsInfo();
                System.Data.DataView dv = new System.Data.DataView(dt);
                // BucketNo is matched as a string literal and MachineID as 0, the manual scale.
                // With no matching row the label is blanked, and with several rows the first in
                // view order wins.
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
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Queries the schedule on a BackgroundWorker thread, then pushes the first three rows into
        /// MWS1's slots on the UI thread. The outer try only covers starting the worker; an
        /// exception inside DoWork lands in the worker's completion result, which nothing here
        /// reads.
        /// </summary>
        private void bindWOSchedule()
        {
            try
            {
                var rebg = new System.ComponentModel.BackgroundWorker();
                rebg.DoWork += (object send, System.ComponentModel.DoWorkEventArgs args) =>
                   {
                       BLL.Forms.B_ManualScale bms = new BLL.Forms.B_ManualScale();
                       System.Data.DataTable dt = bms.GetWOSchedule();
                       System.Data.DataView dv = new System.Data.DataView(dt);
                       // Invoke blocks the worker until the UI update finishes, and all control
                       // writes happen inside this delegate.
                       GridMWS.Dispatcher.Invoke(new Action(() =>
                          {
                              // The text of all three slots is cleared first, so slots beyond the
                              // returned row count show blank. The colors are not reset and keep
                              // their last value.
                              MWS1.WO1_Value = "";
                              MWS1.WO1_Batch = "";
                              MWS1.WO2_Value = "";
                              MWS1.WO2_Batch = "";
                              MWS1.WO3_Value = "";
                              MWS1.WO3_Batch = "";
                              dv.RowFilter = "MachineID=0";
                              // Descending OrderState puts state 3 first, then 2, then 1. Rows
                              // with states 1, 2, 3 and 1 fill slots one to three as Finished,
                              // Running and Waiting, and the fourth row is dropped because only
                              // indexes 0 to 2 are handled.
                              dv.Sort = "OrderState desc";
                              for (int i = 0; i < dv.Count; i++)
                              {
                                switch(i)
                                {
                                    case 0: MWS1.WO1_Value = dv[i]["WorkOrderNo"].ToString();
                                            MWS1.WO1_Batch = dv[i]["BatchNum"].ToString();
                                            // An OrderState other than 1, 2 or 3 matches no case
                                            // and leaves the slot's previous color.
                                            switch (dv[i]["OrderState"].ToString())
                                            {
                                                case "3":
                                                    MWS1.WO1_Color = AutoScale.UserControls.uc.WoScheduleColor.Finished;
                                                    break;
                                                case "2":
                                                    MWS1.WO1_Color = AutoScale.UserControls.uc.WoScheduleColor.Running;
                                                    break;
                                                case "1":
                                                    MWS1.WO1_Color = AutoScale.UserControls.uc.WoScheduleColor.Waiting;
                                                    break;
                                            }
                                            break;
                                    case 1: MWS1.WO2_Value = dv[i]["WorkOrderNo"].ToString();
                                            MWS1.WO2_Batch = dv[i]["BatchNum"].ToString();
                                            switch (dv[i]["OrderState"].ToString())
                                            {
                                                case "3":
                                                    MWS1.WO2_Color = AutoScale.UserControls.uc.WoScheduleColor.Finished;
                                                    break;
                                                case "2":
                                                    MWS1.WO2_Color = AutoScale.UserControls.uc.WoScheduleColor.Running;
                                                    break;
                                                case "1":
                                                    MWS1.WO2_Color = AutoScale.UserControls.uc.WoScheduleColor.Waiting;
                                                    break;
                                            }
                                            break;
                                    case 2: MWS1.WO3_Value = dv[i]["WorkOrderNo"].ToString();
                                            MWS1.WO3_Batch = dv[i]["BatchNum"].ToString();
                                            switch (dv[i]["OrderState"].ToString())
                                            {
                                                case "3":
                                                    MWS1.WO3_Color = AutoScale.UserControls.uc.WoScheduleColor.Finished;
                                                    break;
                                                case "2":
                                                    MWS1.WO3_Color = AutoScale.UserControls.uc.WoScheduleColor.Running;
                                                    break;
                                                case "1":
                                                    MWS1.WO3_Color = AutoScale.UserControls.uc.WoScheduleColor.Waiting;
                                                    break;
                                            }
                                            break;
                                } 
                              }
                          }));
                   };
                rebg.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Acts on two menu codes and ignores the rest. BucketStock refreshes stock for the eight
        /// automatic stations only, not for M1.
        /// </summary>
        private void Menu1_AfterMenuClick(string MenuCode)
        {
            switch (MenuCode)
            {
                case "MaterialAndBucket":
                    // Routes BindBucketsInfo through the dispatcher because it writes to MWS1
                    // directly.
                    GridMWS.Dispatcher.Invoke(new Action(() => { BindBucketsInfo(); }));
                    break;
                case "BucketStock":
                    a1.GetMaterialStock();
                    a2.GetMaterialStock();
                    a3.GetMaterialStock();
                    a4.GetMaterialStock();
                    a5.GetMaterialStock();
                    a6.GetMaterialStock();
                    a7.GetMaterialStock();
                    a8.GetMaterialStock();
                    break;
                default:
                    break;
            }
        }

        private void Menu1_ChangeLang(string MenuCode)
        {

        }

        /// <summary>
        /// After a Yes confirmation, ends the given bucket's work order in the business layer
        /// first, stops that station's metering, then refreshes the schedule. If the business call
        /// throws, metering keeps running and the message is shown. An unknown bucket string skips
        /// both steps but still refreshes.
        /// </summary>
        private void ForceEndingWorkOrder(string BucketNo)
        {
            try
            {
                if (MessageBox.Show("确定结束正在生产的工单?", "Message", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No) return;
                BLL.AWS.B_WorkOrder bwo = new BLL.AWS.B_WorkOrder();
                switch (BucketNo)
                {
                    case "1":
                        bwo.EndWorkOrderForManualScale(1);
                        a1.MeteringStop();
                        break;
                    case "2":
                        bwo.EndWorkOrderForManualScale(2);
                        a2.MeteringStop();
                        break;
                    case "3":
                        bwo.EndWorkOrderForManualScale(3);
                        a3.MeteringStop();
                        break;
                    case "4":
                        bwo.EndWorkOrderForManualScale(4);
                        a4.MeteringStop();
                        break;
                    case "5":
                        bwo.EndWorkOrderForManualScale(5);
                        a5.MeteringStop();
                        break;
                    case "6":
                        bwo.EndWorkOrderForManualScale(6);
                        a6.MeteringStop();
                        break;
                    case "7":
                        bwo.EndWorkOrderForManualScale(7);
                        a7.MeteringStop();
                        break;
                    case "8":
                        bwo.EndWorkOrderForManualScale(8);
                        a8.MeteringStop();
                        break;
                }
                bindWOSchedule();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Confirms, then for buckets 1 to 8 asks CheckSwitchWO to switch the running order,
        /// stopping that station's metering only when the switch happened. The schedule is
        /// refreshed in every case that passes the confirmation.
        /// </summary>
        private void SwitchWorkOrder(string BucketNo)
        {
            try
            {
                if (MessageBox.Show("确定插单?", "Message", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No) return;

                switch (BucketNo)
                {
                    // The current WorkOrderNo is read from the station, so an idle station with an
                    // empty number gets the no-order message and keeps its state.
                    case "1": if (CheckSwitchWO(a1.workOrderFormula.WorkOrderNo, 1)) a1.MeteringStop();
                        break;
                    case "2": if (CheckSwitchWO(a2.workOrderFormula.WorkOrderNo, 2)) a2.MeteringStop();
                        break;
                    case "3": if (CheckSwitchWO(a3.workOrderFormula.WorkOrderNo, 3)) a3.MeteringStop();
                        break;
                    case "4": if (CheckSwitchWO(a4.workOrderFormula.WorkOrderNo, 4)) a4.MeteringStop();
                        break;
                    case "5": if (CheckSwitchWO(a5.workOrderFormula.WorkOrderNo, 5)) a5.MeteringStop();
                        break;
                    case "6": if (CheckSwitchWO(a6.workOrderFormula.WorkOrderNo, 6)) a6.MeteringStop();
                        break;
                    case "7": if (CheckSwitchWO(a7.workOrderFormula.WorkOrderNo, 7)) a7.MeteringStop();
                        break;
                    case "8": if (CheckSwitchWO(a8.workOrderFormula.WorkOrderNo, 8)) a8.MeteringStop();
                        break;
                }
                bindWOSchedule();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Returns true only after SwitchWorkOrder has been called with the current order and the
        /// first candidate row's id and SortID. An empty WO or no candidate shows a message and
        /// returns false. Exceptions, including int.Parse failing on a non-numeric id or SortID,
        /// are rethrown to the caller's catch, which shows them.
        /// </summary>
        private bool CheckSwitchWO(string WO, int BucketNo)
        {
            try
            {
                BLL.AWS.B_WorkOrder bwo = new BLL.AWS.B_WorkOrder();
                if (string.IsNullOrEmpty(WO))
                {
                    MessageBox.Show("当前无工单在生产");
                    return false;
                }
                else
                {
                    // Only the first row returned for the bucket is used, in the order the query
                    // delivers them.
                    System.Data.DataTable dt = bwo.GetSwitchWorkOrder(BucketNo);
                    int id = 0;
                    int SortId = 0;
                    if (dt.Rows.Count > 0)
                    {
                        id = int.Parse(dt.Rows[0]["id"].ToString());
                        SortId = int.Parse(dt.Rows[0]["SortID"].ToString());
                        bwo.SwitchWorkOrder(WO, id, SortId);
                        return true;
                    }
                    else
                    {
                        MessageBox.Show("无新工单需要插单");
                        return false;
                    }

                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Same flow as SwitchWorkOrder for the manual scale, using bucket number 0 and M1.
        /// </summary>
        private void MWS_SwitchWorkOrder()
        {
            try
            {
                if (MessageBox.Show("确定插单?", "Message", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No) return;

                if (CheckSwitchWO(M1.workOrderFormula.WorkOrderNo, 0)) M1.MeteringStop();
                bindWOSchedule();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Ends machine 0's order in the business layer, then stops M1's metering. If the business
        /// call throws, M1 keeps metering and the message is shown.
        /// </summary>
        private void MWS_ForceEndingWorkOrder()
        {
            try
            {
                if (MessageBox.Show("确定结束正在生产的工单?", "Message", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No) return;
                BLL.AWS.B_WorkOrder bwo = new BLL.AWS.B_WorkOrder();
                bwo.EndWorkOrderForManualScale(0);
                M1.MeteringStop();
                bindWOSchedule();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Opens the scanner link from ScanBarcodeCOM and starts an endless BackgroundWorker that
        /// asks both PLCs for their IsBucketOpen points once a second. The answers arrive later
        /// through the two ReadSeriesDataComplete handlers, which rebuild the open-lid state.
        /// </summary>
        private void scan()
        {
            try
            {
                // Expected as five comma-separated fields: a port name, an integer, a Parity value
                // as its number, another integer and a StopBits value as its number. For example
                // "COM3,9600,0,8,1" gives Parity 0 (None) and StopBits 1 (One). A non-numeric
                // field makes int.Parse throw, which the catch shows and logs.
                string[] set = Business.Common.SystemClass.SysteSetting.ScanBarcodeCOM.Split(',');
                if (set.Count() < 5) return;
                nrs = new NetRs232(set[0], int.Parse(set[1]), (Parity)int.Parse(set[2]), int.Parse(set[3]), (StopBits)int.Parse(set[4]));
                nrs.DataReceived += nrs_DataReceived;
                var b = nrs.Open();
                // These device lookups run once. If a group lacks IsBucketOpen, the device is null
                // and every poll iteration throws and is logged.
                Device dd1 = gg1.listDevices.Where(p => p.Title == "IsBucketOpen").FirstOrDefault();
                Device dd2 = gg2.listDevices.Where(p => p.Title == "IsBucketOpen").FirstOrDefault();
                var bg = new BackgroundWorker();
                bg.DoWork += (send, args) =>
                {
                    while (true)
                    {
                        // Each iteration has its own try, so a failed read is logged and the loop
                        // continues after the one-second pause.
                        try
                        {
                        // An offline PLC is forced to zero open lids before the reads. An online
                        // PLC's count is replaced only when its read completes.
                        if (!SWS1OnLine) OpenedBucketQty1 = 0;
                        if (!SWS2OnLine) OpenedBucketQty2 = 0;
                        ((FatekProtocolYH)fpBarcodeRead1).ReadSeriesData(ds1.IP, int.Parse(ds1.Port), ds1.StationNo, CommandCode.ReadDiscreteStatus, dd1.IO_Address, dd1.Length);
                        ((FatekProtocolYH)fpBarcodeRead2).ReadSeriesData(ds2.IP, int.Parse(ds2.Port), ds2.StationNo, CommandCode.ReadDiscreteStatus, dd2.IO_Address, dd2.Length);
                        }
                        catch (Exception ex)
                        {
                            Common.Log.GetIns().WriteErrorLog(ex);
                        }
                        System.Threading.Thread.Sleep(1000);
                    }
                };
                bg.RunWorkerAsync();


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Common.Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Every received string is handed to QueryBarcode, and any error it rethrows is shown and
        /// logged here.
        /// </summary>
        private void nrs_DataReceived(object sender, string data)
        {
            try
            {
                QueryBarcode(data);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Common.Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Rebuilds SWS1's lid state from one poll. Value "0" sets the matching station's
        /// BucketLocking, and value "1" counts as an open lid; only buckets 1 to 4 update a station
        /// here. With several lids open, OpenedBucketNo1 keeps the last one in key order, and it
        /// falls back to 0 when none is open.
        /// </summary>
        private void fpBarcodeRead1_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue) //读桶盖状态
        {
            // The count restarts from zero on each poll, so QueryBarcode sees only the latest
            // result.
            OpenedBucketQty1 = 0;
            foreach (string k in pointValue.Keys)
            {
                // The characters at positions 3 and 4 of the key, minus 10, give the bucket, so
                // "12" there means bucket 2. A key shorter than five characters or without digits
                // there makes Substring or int.Parse throw.
                int bn = int.Parse(k.Substring(3, 2)) - 10;
                switch (bn)
                {
                    case 1: a1.workOrderFormula.BucketLocking = pointValue[k] == "0"; break;
                    case 2: a2.workOrderFormula.BucketLocking = pointValue[k] == "0"; break;
                    case 3: a3.workOrderFormula.BucketLocking = pointValue[k] == "0"; break;
                    case 4: a4.workOrderFormula.BucketLocking = pointValue[k] == "0"; break;
                }

                if (pointValue[k] == "1")
                {
                    OpenedBucketQty1++;
                    OpenedBucketNo1 = bn;
                }
            }
            if (OpenedBucketQty1 == 0) OpenedBucketNo1 = 0;
        }
        /// <summary>
        /// Same decoding for SWS2, where buckets 5 to 8 are expected. A bucket outside that range
        /// still counts as open but updates no station.
        /// </summary>
        private void fpBarcodeRead2_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue) //读桶盖状态
        {
            OpenedBucketQty2 = 0;
            foreach (string k in pointValue.Keys)
            {
                int bn = int.Parse(k.Substring(3, 2)) - 10;
                switch (bn)
                {
                    case 5: a5.workOrderFormula.BucketLocking = pointValue[k] == "0"; break;
                    case 6: a6.workOrderFormula.BucketLocking = pointValue[k] == "0"; break;
                    case 7: a7.workOrderFormula.BucketLocking = pointValue[k] == "0"; break;
                    case 8: a8.workOrderFormula.BucketLocking = pointValue[k] == "0"; break;
                }

                if (pointValue[k] == "1")
                {
                    OpenedBucketQty2++;
                    OpenedBucketNo2 = bn;
                }
            }
            if (OpenedBucketQty2 == 0) OpenedBucketNo2 = 0;
        }

        /// <summary>
        /// Validates a scanned barcode and decides what to tell the PLCs. IsValidBarcode returns
        /// either an error code from 91 to 94 or a bucket number, which is checked against the lid
        /// state from the latest polls. Every branch calls WriteScanData once, and the alarm is
        /// logged only when a branch set AlarmCode. Dialogs are shown with Dispatcher.Invoke and
        /// ShowDialog, so the calling thread waits until the operator closes them.
        /// </summary>
        private void QueryBarcode(string data)
        {
            // The alarm record is prepared up front with the raw barcode and group E3; only its
            // code and message vary by branch.
            Model.AlarmModel am = new Model.AlarmModel();
            am.AlarmNote = data;
            am.AlarmGroup = "E3";
            try
            {
                BLL.B_MainForm bmf = new BLL.B_MainForm();

                int i = bmf.IsValidBarcode(data);


                switch (i)
                {
                    // Codes 91 to 94 are forwarded to the PLCs unchanged and shown with the
                    // matching A0011 to A0014 resource text.
                    case 91: WriteScanData(i); Application.Current.Dispatcher.Invoke(new Action(() => { new WMsgBox("ALARM", "91: " + Application.Current.FindResource("A0011").ToString(), true).ShowDialog(); })); am.AlarmCode = "91"; am.AlarmMsg = "A0011"; break;
                    case 92: WriteScanData(i); Application.Current.Dispatcher.Invoke(new Action(() => { new WMsgBox("ALARM", "92: " + Application.Current.FindResource("A0012").ToString(), true).ShowDialog(); })); am.AlarmCode = "92"; am.AlarmMsg = "A0012"; break;
                    case 93: WriteScanData(i); Application.Current.Dispatcher.Invoke(new Action(() => { new WMsgBox("ALARM", "93: " + Application.Current.FindResource("A0013").ToString(), true).ShowDialog(); })); am.AlarmCode = "93"; am.AlarmMsg = "A0013"; break;
                    case 94: WriteScanData(i); Application.Current.Dispatcher.Invoke(new Action(() => { new WMsgBox("ALARM", "94: " + Application.Current.FindResource("A0014").ToString(), true).ShowDialog(); })); am.AlarmCode = "94"; am.AlarmMsg = "A0014"; break;
                    default:
                        // More than one open lid across both PLCs makes the scan ambiguous, so
                        // code 96 is written and shown. No AlarmCode is set in this branch, so
                        // nothing is logged for it.
                        if (OpenedBucketQty1 + OpenedBucketQty2 > 1)   //乱扫
                        {
                            WriteScanData(96);
                            Application.Current.Dispatcher.Invoke(new Action(() => { new WMsgBox("ALARM", "96:多个桶盖被打开", true).ShowDialog(); }));
                        }
                        else if (OpenedBucketQty1 + OpenedBucketQty2 == 1)
                        {
                            // With exactly one open lid, the returned bucket must equal it. For
                            // example, lid 3 open on SWS1 gives OpenedBucketNo1 3 and
                            // OpenedBucketNo2 0; a barcode for bucket 3 is accepted, while one for
                            // bucket 6 writes 95.
                            if (i != OpenedBucketNo1 && i != OpenedBucketNo2)
                            {
                                WriteScanData(95);
                                Application.Current.Dispatcher.Invoke(new Action(() => { new WMsgBox("ALARM", "95: " + Application.Current.FindResource("A0015").ToString(), true).ShowDialog(); }));
                                am.AlarmCode = "95"; am.AlarmMsg = "A0015";
                            }
                            else
                            {
                                // On acceptance, the bucket number goes to the PLCs and the
                                // barcode is bound to the bucket. All eight automatic stations
                                // then reload their stock before the confirmation dialog.
                                WriteScanData(i);
                                bmf.AddBarcodeToBucketForManualScale(data);
                                a1.GetMaterialStock();
                                a2.GetMaterialStock();
                                a3.GetMaterialStock();
                                a4.GetMaterialStock();
                                a5.GetMaterialStock();
                                a6.GetMaterialStock();
                                a7.GetMaterialStock();
                                a8.GetMaterialStock();

                                Application.Current.Dispatcher.Invoke(new Action(() => { new WMsgBox(Application.Current.FindResource("A0047").ToString(), data).ShowDialog(); }));
                            }
                        }
                        else
                        {
                            // With no lid open, the bucket number is still written, but the
                            // barcode is not bound to any bucket.
                            WriteScanData(i);
                        }
                        break;
                }
                if (!string.IsNullOrEmpty(am.AlarmCode)) bmf.AddAlarmLog(am);
            }
            catch { throw; }
        }



        /// <summary>
        /// Writes the scan result as two points per PLC: the BarcodeScanComplete flag set to "1",
        /// and the BucketOpenNo value from Convert10To16(i, 4). It then clears WaitingScan so that
        /// a pending clear in the write-complete handlers is skipped. Errors, including a missing
        /// device or group, are only logged.
        /// </summary>
        private void WriteScanData(int i)
        {
            try
            {

                Device d1_ScanComplete = gg1.listDevices.Where(p => p.Title == "BarcodeScanComplete").FirstOrDefault();
                Device d1_WriteBucketInfo = gg1.listDevices.Where(p => p.Title == "BucketOpenNo").FirstOrDefault();
                Device d2_ScanComplete = gg2.listDevices.Where(p => p.Title == "BarcodeScanComplete").FirstOrDefault();
                Device d2_WriteBucketInfo = gg2.listDevices.Where(p => p.Title == "BucketOpenNo").FirstOrDefault();

                string[,] pv = new string[2, 2] { { d1_ScanComplete.IO_Address, "1" }, { d1_WriteBucketInfo.IO_Address, new Common.Function().Convert10To16(i, 4) } };
                string[,] pv2 = new string[2, 2] { { d2_ScanComplete.IO_Address, "1" }, { d2_WriteBucketInfo.IO_Address, new Common.Function().Convert10To16(i, 4) } };

                // SWS1 is written only for values up to 4, its own buckets, while SWS2 is written
                // every time. So i = 3 reaches both PLCs, while i = 7 or an error code such as 95
                // reaches only SWS2.
                if (i <= 4) ((FatekProtocolYH)fpBarcodeWrite11).WriteMixedData(ds1.IP, int.Parse(ds1.Port), ds1.StationNo, CommandCode.WriteMixed, pv);
                ((FatekProtocolYH)fpBarcodeWrite21).WriteMixedData(ds2.IP, int.Parse(ds2.Port), ds2.StationNo, CommandCode.WriteMixed, pv2);

                // Because the flag is shared, this cancels a wait in progress in either completion
                // handler.
                WaitingScan = false;
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Runs only when the first returned value is "0". It holds this handler's thread for up to
        /// four one-second steps, waiting for a new WriteScanData to clear WaitingScan. If none
        /// comes, it writes "0" to SWS1's BarcodeScanComplete and 0 to BucketOpenNo through
        /// fpBarcodeWrite12.
        /// </summary>
        private void fpBarcodeWrite11_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue) //写条码接收完成
        {
            if (pointValue[pointValue.Keys.First()] == "0")
            {
                WaitingScan = true;
                // Starting and then waiting on the task blocks just like a plain loop. The flag is
                // checked before each sleep, so a new scan 2.5 seconds in ends the wait after the
                // third second and the clear is skipped.
                using (Task t = new Task(() => { int i = 0; while (i < 4 && WaitingScan) { System.Threading.Thread.Sleep(1000); i++; } }))
                {
                    t.Start();
                    t.Wait();
                }
                if (WaitingScan)
                {
                    Device d1_ScanComplete = gg1.listDevices.Where(p => p.Title == "BarcodeScanComplete").FirstOrDefault();
                    Device d1_WriteBucketInfo = gg1.listDevices.Where(p => p.Title == "BucketOpenNo").FirstOrDefault();
                    string[,] pv = new string[2, 2] { { d1_ScanComplete.IO_Address, "0" }, { d1_WriteBucketInfo.IO_Address, new Common.Function().Convert10To16(0, 4) } };
                    ((FatekProtocolYH)fpBarcodeWrite12).WriteMixedData(ds1.IP, int.Parse(ds1.Port), ds1.StationNo, CommandCode.WriteMixed, pv);
                }
            }
        }
        /// <summary>
        /// Same handshake for SWS2, using fpBarcodeWrite22 for the clearing write. A new
        /// WriteScanData during the wait cancels the clear here as well, since the flag is shared.
        /// </summary>
        private void fpBarcodeWrite21_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue) //写条码接收完成
        {
            if (pointValue[pointValue.Keys.First()] == "0")
            {
                WaitingScan = true;
                using (Task t = new Task(() => { int i = 0; while (i < 4 && WaitingScan) { System.Threading.Thread.Sleep(1000); i++; } }))
                {
                    t.Start();
                    t.Wait();
                }
                if (WaitingScan)
                {
                    Device d2_ScanComplete = gg2.listDevices.Where(p => p.Title == "BarcodeScanComplete").FirstOrDefault();
                    Device d2_WriteBucketInfo = gg2.listDevices.Where(p => p.Title == "BucketOpenNo").FirstOrDefault();

                    string[,] pv = new string[2, 2] { { d2_ScanComplete.IO_Address, "0" }, { d2_WriteBucketInfo.IO_Address, new Common.Function().Convert10To16(0, 4) } };
                    ((FatekProtocolYH)fpBarcodeWrite22).WriteMixedData(ds2.IP, int.Parse(ds2.Port), ds2.StationNo, CommandCode.WriteMixed, pv);
                }
            }
        }

        private void SWS1_MachineRun(string s)
        {

        }

        /// <summary>
        /// Starts metering on the station 1 to 4 named by s, but only while cs01 reports the PLC
        /// connected and the station's workOrderFormula says it is not already metering. Any other
        /// value of s is ignored.
        /// </summary>
        private void SWS_MachineRun1(string s)
        {
            try
            {
                if (cs01 == null) return;
                if (!cs01.plcConnectionState.PLCState) return;

                switch (s)
                {
                    case "1":
                        if (a1 != null)
                        {
                            if (!a1.workOrderFormula.Metering)
                            {
                                a1.RunMetering();
                            }
                        }
                        break;
                    case "2":
                        if (a2 != null)
                        {
                            if (!a2.workOrderFormula.Metering)
                            {
                                a2.RunMetering();
                            }
                        }
                        break;
                    case "3":
                        if (a3 != null)
                        {
                            if (!a3.workOrderFormula.Metering)
                            {
                                a3.RunMetering();
                            }
                        }
                        break;
                    case "4":
                        if (a4 != null)
                        {
                            if (!a4.workOrderFormula.Metering)
                            {
                                a4.RunMetering();
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Counterpart for stations 5 to 8, gated by cs02's PLC state.
        /// </summary>
        private void SWS_MachineRun2(string s)
        {
            try
            {
                if (cs02 == null) return;
                if (!cs02.plcConnectionState.PLCState) return;

                switch (s)
                {
                    case "5":
                        if (a5 != null)
                        {
                            if (!a5.workOrderFormula.Metering)
                            {
                                a5.RunMetering();
                            }
                        }
                        break;
                    case "6":
                        if (a6 != null)
                        {
                            if (!a6.workOrderFormula.Metering)
                            {
                                a6.RunMetering();
                            }
                        }
                        break;
                    case "7":
                        if (a7 != null)
                        {
                            if (!a7.workOrderFormula.Metering)
                            {
                                a7.RunMetering();
                            }
                        }
                        break;
                    case "8":
                        if (a8 != null)
                        {
                            if (!a8.workOrderFormula.Metering)
                            {
                                a8.RunMetering();
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Starts the manual station when cs03 reports the PLC connected. Unlike the automatic
        /// stations, it checks M1.meterFlag.Metering, the flag also bound to MWS1's state, to avoid
        /// starting twice.
        /// </summary>
        private void MWS1_MachineRun()
        {
            try
            {
                if (cs03 == null) return;
                if (!cs03.plcConnectionState.PLCState) return;
                if (M1 != null)
                {
                    if (!M1.meterFlag.Metering)
                    {
                        M1.RunMetering();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
