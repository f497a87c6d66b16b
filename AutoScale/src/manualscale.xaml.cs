/*
 * Runs the operator window for eight bucket weighing stations and one manual station. Each station
 * object's work-order data is bound to its control, and the work-order schedule is rebuilt from
 * the database on load, on the RefreshWorkOrder event and, when MES is present, every 15 seconds.
 * When the FoolProofing setting is "Y", a serial barcode scanner and two PLCs form a check loop: a
 * one-second poll reads which bucket lids are open, the read callbacks keep open-lid counts and
 * numbers in shared fields, and each scanned barcode is checked against those fields before a
 * result code is written back to the PLCs. A write callback then waits up to four seconds for
 * another scan and otherwise writes the scan-complete flag back to zero. Operator actions for
 * ending a work order, inserting a work order and starting metering update the database or the
 * station object and then rebuild the schedule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Threading.Tasks;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using System.ComponentModel;
using System.Configuration;
using System.IO.Ports;

using DeviceService;
using Common;

using AutoScale.BLL;
using AutoScale.Business.StationUI.Manual;
using AutoScale.Business.Common.SystemClass;
using AutoScale.BLL.Forms;
using AutoScale.BLL.AWS;
using B_WorkOrder = AutoScale.BLL.AWS.B_WorkOrder;
using ucScheduleItem = AutoScale.UserControls.uc;
using AutoScale.UserControls;
using AutoScale.Forms;
using AutoScale.Model;

namespace AutoScale
{
    /// <summary>
    /// ManualScale.xaml 的交互逻辑
    /// </summary>
    public partial class ManualScale : Window
    {
        /// <summary>
        /// One station object per bucket, created with ids "1" to "8". Each one's workOrderFormula
        /// is the DataContext of the matching SWS control. Lid lock state for a1–a4 comes from the
        /// SWS1 read callback and for a5–a8 from the SWS2 read callback.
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
        /// Manual station object created with id "0". Its workOrderFormula and meterFlag feed the
        /// MWS1 control through explicit bindings, and 0 is also its machine number in the schedule
        /// filter and the work-order calls.
        /// </summary>
        AutoScale.Business.StationUI.Manual.ManualScale M1;

        /// <summary>
        /// Connection states for "SWS1", "SWS2" and "0". Their PLCState gates SWS_MachineRun1,
        /// SWS_MachineRun2 and MWS1_MachineRun respectively, and each plcConnectionState is the
        /// DataContext of one state indicator.
        /// </summary>
        AutoScale.Business.StationUI.Manual.ConnectionState cs01;
        AutoScale.Business.StationUI.Manual.ConnectionState cs02;
        AutoScale.Business.StationUI.Manual.ConnectionState cs03;

        /// <summary>
        /// Field initializers run before the constructor, so these lookups read
        /// LoadDeviceXml.listDeviceServices as it stands when the window is created. FirstOrDefault
        /// leaves the field null if no service has that name, and every PLC read and write in this
        /// class dereferences these two fields.
        /// </summary>
        AutoScale.Business.Common.SystemClass.DeviceService ds1 = LoadDeviceXml.listDeviceServices.Where(g => g.Name == "SWS1").FirstOrDefault();
        AutoScale.Business.Common.SystemClass.DeviceService ds2 = LoadDeviceXml.listDeviceServices.Where(g => g.Name == "SWS2").FirstOrDefault();
        Group gg1;
        Group gg2;
        /// <summary>
        /// Read the lid inputs of the SWS1 and SWS2 PLCs. Results arrive through
        /// ReadSeriesDataComplete rather than as return values. They are created only when
        /// FoolProofing is "Y".
        /// </summary>
        FatekProtocol fpBarcodeRead1;
        FatekProtocol fpBarcodeRead2;

        /// <summary>
        /// fpBarcodeWrite11 and fpBarcodeWrite21 send a scan result to SWS1 and SWS2, and their
        /// completion handlers start the reset wait. fpBarcodeWrite12 and fpBarcodeWrite22 send the
        /// reset writes and have no completion handler attached.
        /// </summary>
        FatekProtocol fpBarcodeWrite11;
        FatekProtocol fpBarcodeWrite12;
        FatekProtocol fpBarcodeWrite21;
        FatekProtocol fpBarcodeWrite22;

        /// <summary>
        /// Number of open lids in the latest read from each PLC. The count is rebuilt from zero in
        /// every read callback and forced to zero by the poll loop while the matching OnLine flag
        /// is false.
        /// </summary>
        int OpenedBucketQty1 = 0;
        int OpenedBucketQty2 = 0;

        /// <summary>
        /// Bucket number of an open lid from the latest read, or 0 when none is open. With several
        /// lids open it holds the last one in the callback's key order. QueryBarcode compares a
        /// scanned bucket number against these.
        /// </summary>
        int OpenedBucketNo1 = 0;
        int OpenedBucketNo2 = 0;

        TcpTxRx.DR dr;
        NetRs232 nrs;

        /// <summary>
        /// Checked at the top of each poll round; while a flag is false, the matching open-lid
        /// count is cleared before the next read.
        /// </summary>
        bool SWS1OnLine = true;
        bool SWS2OnLine = true;

        /// <summary>
        /// Handshake flag between WriteScanData and the write-complete handlers. A handler sets it
        /// true and waits; a new WriteScanData call sets it false, which ends the wait and skips
        /// the reset write. One flag is shared by both PLC sides, so a scan written for either side
        /// cancels a pending reset on either side.
        /// </summary>
        bool WaitingScan = true;

        public ManualScale()
        {
            // InitializeComponent creates the named controls (SWS1–SWS8, MWS1, the state
            // indicators). Every assignment below dereferences them, so it has to run first.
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

            // Each SWS control takes its own station's workOrderFormula as DataContext, with the
            // control number matching the station id.
            SWS1.DataContext = a1.workOrderFormula;
            SWS2.DataContext = a2.workOrderFormula;
            SWS3.DataContext = a3.workOrderFormula;
            SWS4.DataContext = a4.workOrderFormula;
            SWS5.DataContext = a5.workOrderFormula;
            SWS6.DataContext = a6.workOrderFormula;
            SWS7.DataContext = a7.workOrderFormula;
            SWS8.DataContext = a8.workOrderFormula;

            M1State.DataContext = cs01.plcConnectionState;
            M2State.DataContext = cs02.plcConnectionState;
            M3State.DataContext = cs03.plcConnectionState;

            // MWS1 draws from two sources, so each of its dependency properties is bound with its
            // own Source. Work-order values come from M1.workOrderFormula, and metering flags come
            // from M1.meterFlag: the overall Metering flag plus one per bucket 1–8.
            BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xCurrentBatch, new System.Windows.Data.Binding("CurrentBatch") { Source = M1.workOrderFormula });
            BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xBatch, new System.Windows.Data.Binding("Batch") { Source = M1.workOrderFormula });
            BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xFormulaNo, new System.Windows.Data.Binding("ProductNo") { Source = M1.workOrderFormula });
            BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xSetValue, new System.Windows.Data.Binding("SetValue") { Source = M1.workOrderFormula });
            BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xRealScaleValue, new System.Windows.Data.Binding("RealScaleValue") { Source = M1.workOrderFormula });
            BindingOperations.SetBinding(MWS1, AutoScale.UserControls.ucMWS.xScaleState, new System.Windows.Data.Binding("Metering") { Source = M1.meterFlag });
            BindingOperations.SetBinding(MWS1, ucMWS.xScaleState1, new System.Windows.Data.Binding("Metering_NO_01") { Source = M1.meterFlag });
            BindingOperations.SetBinding(MWS1, ucMWS.xScaleState2, new System.Windows.Data.Binding("Metering_NO_02") { Source = M1.meterFlag });
            BindingOperations.SetBinding(MWS1, ucMWS.xScaleState3, new System.Windows.Data.Binding("Metering_NO_03") { Source = M1.meterFlag });
            BindingOperations.SetBinding(MWS1, ucMWS.xScaleState4, new System.Windows.Data.Binding("Metering_NO_04") { Source = M1.meterFlag });
            BindingOperations.SetBinding(MWS1, ucMWS.xScaleState5, new System.Windows.Data.Binding("Metering_NO_05") { Source = M1.meterFlag });
            BindingOperations.SetBinding(MWS1, ucMWS.xScaleState6, new System.Windows.Data.Binding("Metering_NO_06") { Source = M1.meterFlag });
            BindingOperations.SetBinding(MWS1, ucMWS.xScaleState7, new System.Windows.Data.Binding("Metering_NO_07") { Source = M1.meterFlag });
            BindingOperations.SetBinding(MWS1, ucMWS.xScaleState8, new System.Windows.Data.Binding("Metering_NO_08") { Source = M1.meterFlag });
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Bucket numbers must be set before BindBucketsInfo and bindWOSchedule run,
                // because both filter database rows by each control's BucketNo.
                SWS1.BucketNo = "1";
                SWS2.BucketNo = "2";
                SWS3.BucketNo = "3";
                SWS4.BucketNo = "4";
                SWS5.BucketNo = "5";
                SWS6.BucketNo = "6";
                SWS7.BucketNo = "7";
                SWS8.BucketNo = "8";

                Menu1.MenuLoad();

                // Clock task: once a second it moves onto the UI thread with Dispatcher.Invoke to
                // write the date and time. The loop has no exit condition.
                Task ti = new Task(() =>
                    {
                        while (true)
                        {
                            GridTime.Dispatcher.Invoke(new Action(() =>
                            {
                                DateTime NowTime = DateTime.Now;
                                EquipDate.Text = NowTime.ToString("yyyy/MM/dd");
                                EquipTime.Text = NowTime.ToString("HH:mm:ss");

                            }));
                            Thread.Sleep(1000);
                        }
                    });
                ti.Start();

                // Subscribes a schedule refresh to the static B_MainForm.RefreshWorkOrder event,
                // so code outside this window can trigger bindWOSchedule here.
                B_MainForm.ParamEventArgs p = new B_MainForm.ParamEventArgs(
                    () =>
                    {
                        bindWOSchedule();
                    });
                B_MainForm.RefreshWorkOrder += p;

                BindBucketsInfo();
                bindWOSchedule();

                // AppSettings returns null for a missing key. Without a FoolProofing entry,
                // ToString throws, the catch below shows the message, and the MES setup after this
                // block is skipped as well.
                if (ConfigurationManager.AppSettings["FoolProofing"].ToString() == "Y")
                {
                    // The read-complete handlers are attached before scan() starts the polling
                    // loop that raises them.
                    fpBarcodeRead1 = new FatekProtocol();
                    fpBarcodeRead1.ReadSeriesDataComplete += fpBarcodeRead1_ReadSeriesDataComplete;
                    fpBarcodeRead2 = new FatekProtocol();
                    fpBarcodeRead2.ReadSeriesDataComplete += fpBarcodeRead2_ReadSeriesDataComplete;

                    fpBarcodeWrite11 = new FatekProtocol();
                    fpBarcodeWrite11.WriteMixedDataComplete += fpBarcodeWrite11_WriteMixedDataComplete;
                    fpBarcodeWrite12 = new FatekProtocol();

                    fpBarcodeWrite21 = new FatekProtocol();
                    fpBarcodeWrite21.WriteMixedDataComplete += fpBarcodeWrite21_WriteMixedDataComplete;
                    fpBarcodeWrite22 = new FatekProtocol();

                    // Uses the same lookup chain as scan. A missing "SWS1"/"SWS2" service or
                    // "BucketsAndBarcode" group throws NullReferenceException here, before scan
                    // runs.
                    gg1 = LoadDeviceXml.listDeviceServices.Where(d => d.Name == "SWS1").FirstOrDefault().listGroups.Where(d => d.Name == "BucketsAndBarcode").FirstOrDefault();
                    gg2 = LoadDeviceXml.listDeviceServices.Where(d => d.Name == "SWS2").FirstOrDefault().listGroups.Where(d => d.Name == "BucketsAndBarcode").FirstOrDefault();

                    // scan() opens the serial scanner and starts the lid poll. It returns early,
                    // with neither started, if the scanner setting has fewer than five fields.
                    scan();
                }
                if (Common.Mtd.MESExist)
                {
                    // Each completed batch builds a new BatchCompleteReporter to report to MES; no state is kept
                    // between reports.
                    a1.BatchComplete += new AutoScale.Business.StationUI.Manual.AutoScale.BatchCompleteEventArgs((string WorkOrderNo, int Batch) => { new BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch); });
                    a2.BatchComplete += new AutoScale.Business.StationUI.Manual.AutoScale.BatchCompleteEventArgs((string WorkOrderNo, int Batch) => { new BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch); });
                    a3.BatchComplete += new AutoScale.Business.StationUI.Manual.AutoScale.BatchCompleteEventArgs((string WorkOrderNo, int Batch) => { new BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch); });
                    a4.BatchComplete += new AutoScale.Business.StationUI.Manual.AutoScale.BatchCompleteEventArgs((string WorkOrderNo, int Batch) => { new BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch); });
                    a5.BatchComplete += new AutoScale.Business.StationUI.Manual.AutoScale.BatchCompleteEventArgs((string WorkOrderNo, int Batch) => { new BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch); });
                    a6.BatchComplete += new AutoScale.Business.StationUI.Manual.AutoScale.BatchCompleteEventArgs((string WorkOrderNo, int Batch) => { new BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch); });
                    a7.BatchComplete += new AutoScale.Business.StationUI.Manual.AutoScale.BatchCompleteEventArgs((string WorkOrderNo, int Batch) => { new BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch); });
                    a8.BatchComplete += new AutoScale.Business.StationUI.Manual.AutoScale.BatchCompleteEventArgs((string WorkOrderNo, int Batch) => { new BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch); });
                    M1.BatchComplete += new AutoScale.Business.StationUI.Manual.ManualScale.BatchCompleteEventArgs((string WorkOrderNo, int Batch) => { new BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch); });

                    // MES refresh loop calls bindWOSchedule from this background thread, which
                    // works because bindWOSchedule makes its own UI updates through the
                    // dispatcher. The sleep comes before the call, so the first refresh happens 15
                    // seconds after load.
                    Task ta = new Task(() =>
                    {
                        while (true)
                        {
                            Thread.Sleep(15 * 1000);
                            bindWOSchedule();
                        }
                    });
                    ta.Start();
                }
            }
            catch (Exception ex)
            {
                // Any failure in the load steps is shown here, and the remaining steps are
                // skipped. Steps already done, such as the running clock task, stay in effect.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 绑定工作台物料确认
        /// </summary>
        private void BindBucketsInfo()
        {
            try
            {
                B_ManualScale BL = new B_ManualScale();
                // GetBucketsInfo returns one table for all stations, and every lookup below
                // re-filters the same DataView. Only the first matching row is used, and no match
                // gives empty strings.
                DataTable dt = BL.GetBucketsInfo();
                DataView dv = new DataView(dt);
                for (int i = 0; i < GridSWS.Children.Count; i++)
                {
                    // Every child of GridSWS is cast to ucSWS; any other child type throws
                    // InvalidCastException, which the catch below shows. Example: a control with
                    // BucketNo "3" gets the filter BucketNo='3' and MachineID>0, and its
                    // MaterialNo and ConveyorType come from the first such row.
                    ucSWS u = (ucSWS)GridSWS.Children[i];
                    dv.RowFilter = "BucketNo='" + u.BucketNo + "' and MachineID>0";
                    u.MaterialNo = dv.Count > 0 ? dv[0]["PartNo"].ToString() : "";
                    u.ConveyorType = dv.Count > 0 ? dv[0]["BucketGroup"].ToString() : "";
                }
                // Rows with MachineID=0 belong to the manual station; BucketNo 1–8 map to
                // MWS1.MaterialNo1 through MaterialNo8.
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
        /// 绑定各工作台工作计划
        /// </summary>
        private void bindWOSchedule()
        {
            try
            {
                // The query runs in BackgroundWorker.DoWork on a pool thread, so the database call
                // does not hold the UI thread; the controls are then filled inside
                // Dispatcher.Invoke. An exception thrown in DoWork is captured by the
                // BackgroundWorker instead of reaching the catch below, which covers only creating
                // and starting the worker.
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += (object send, DoWorkEventArgs args) =>
                {
                    B_ManualScale BL = new B_ManualScale();
                    DataTable dt = BL.GetWOSchedule();
                    DataView dv = new DataView(dt);

                    GridSWS.Dispatcher.Invoke(new Action(() =>
                    {
                        #region 给各桶*赋值
                        // Each control's three slots are cleared first, so a station with fewer
                        // orders than before shows blanks. Colours are not cleared: a row whose
                        // OrderState is not 1, 2 or 3 keeps the slot's previous colour.
                        for (int i = 0; i < GridSWS.Children.Count; i++)
                        {
                            ucSWS u = (ucSWS)GridSWS.Children[i];
                            u.WO1_Value = "";
                            u.WO1_Batch = "";
                            u.WO2_Value = "";
                            u.WO2_Batch = "";
                            u.WO3_Value = "";
                            u.WO3_Batch = "";
                            // For SWS controls, MachineID equals the bucket number. Sorting by
                            // OrderState descending puts the highest state first, and only the
                            // first three rows fill slots WO1–WO3; extra rows are ignored.
                            // Example: orders with states 1, 3 and 2 show as WO1 Finished (3), WO2
                            // Running (2), WO3 Waiting (1).
                            dv.RowFilter = "MachineID=" + u.BucketNo;
                            dv.Sort = "OrderState desc";
                            for (int j = 0; j < dv.Count; j++)
                            {
                                switch (j)
                                {
                                    case 0:
                                        u.WO1_Value = dv[j]["WorkOrderNo"].ToString();
                                        u.WO1_Batch = dv[j]["BatchNum"].ToString();
                                        switch (dv[j]["OrderState"].ToString())
                                        {
                                            case "1":
                                                u.WO1_Color = ucScheduleItem.WoScheduleColor.Waiting;
                                                break;
                                            case "2":
                                                u.WO1_Color = ucScheduleItem.WoScheduleColor.Running;
                                                break;
                                            case "3":
                                                u.WO1_Color = ucScheduleItem.WoScheduleColor.Finished;
                                                break;
                                        }
                                        break;
                                    case 1:
                                        u.WO2_Value = dv[j]["WorkOrderNo"].ToString();
                                        u.WO2_Batch = dv[j]["BatchNum"].ToString();
                                        switch (dv[j]["OrderState"].ToString())
                                        {
                                            case "1":
                                                u.WO2_Color = ucScheduleItem.WoScheduleColor.Waiting;
                                                break;
                                            case "2":
                                                u.WO2_Color = ucScheduleItem.WoScheduleColor.Running;
                                                break;
                                            case "3":
                                                u.WO2_Color = ucScheduleItem.WoScheduleColor.Finished;
                                                break;
                                        }
                                        break;
                                    case 2:
                                        u.WO3_Value = dv[j]["WorkOrderNo"].ToString();
                                        u.WO3_Batch = dv[j]["BatchNum"].ToString();
                                        switch (dv[j]["OrderState"].ToString())
                                        {
                                            case "1":
                                                u.WO3_Color = ucScheduleItem.WoScheduleColor.Waiting;
                                                break;
                                            case "2":
                                                u.WO3_Color = ucScheduleItem.WoScheduleColor.Running;
                                                break;
                                            case "3":
                                                u.WO3_Color = ucScheduleItem.WoScheduleColor.Finished;
                                                break;
                                        }
                                        break;
                                }
                            }

                        }
                        #endregion
                    }));
                    // The same DataView is reused on the UI thread for the manual station.
                    // MachineID=0 rows fill MWS1's three slots with the same ordering, the same
                    // three-slot limit and the same colour mapping.
                    GridMWS.Dispatcher.Invoke(new Action(() =>
                    {
                        #region 给各桶*赋值
                        MWS1.WO1_Value = "";
                        MWS1.WO1_Batch = "";
                        MWS1.WO2_Value = "";
                        MWS1.WO2_Batch = "";
                        MWS1.WO3_Value = "";
                        MWS1.WO3_Batch = "";
                        dv.RowFilter = "MachineID=0";
                        dv.Sort = "OrderState desc";
                        for (int j = 0; j < dv.Count; j++)
                        {
                            switch (j)
                            {
                                case 0:
                                    MWS1.WO1_Value = dv[j]["WorkOrderNo"].ToString();
                                    MWS1.WO1_Batch = dv[j]["BatchNum"].ToString();
                                    switch (dv[j]["OrderState"].ToString())
                                    {
                                        case "1":
                                            MWS1.WO1_Color = ucScheduleItem.WoScheduleColor.Waiting;
                                            break;
                                        case "2":
                                            MWS1.WO1_Color = ucScheduleItem.WoScheduleColor.Running;
                                            break;
                                        case "3":
                                            MWS1.WO1_Color = ucScheduleItem.WoScheduleColor.Finished;
                                            break;
                                    }
                                    break;
                                case 1:
                                    MWS1.WO2_Value = dv[j]["WorkOrderNo"].ToString();
                                    MWS1.WO2_Batch = dv[j]["BatchNum"].ToString();
                                    switch (dv[j]["OrderState"].ToString())
                                    {
                                        case "1":
                                            MWS1.WO2_Color = ucScheduleItem.WoScheduleColor.Waiting;
                                            break;
                                        case "2":
                                            MWS1.WO2_Color = ucScheduleItem.WoScheduleColor.Running;
                                            break;
                                        case "3":
                                            MWS1.WO2_Color = ucScheduleItem.WoScheduleColor.Finished;
                                            break;
                                    }
                                    break;
                                case 2:
                                    MWS1.WO3_Value = dv[j]["WorkOrderNo"].ToString();
                                    MWS1.WO3_Batch = dv[j]["BatchNum"].ToString();
                                    switch (dv[j]["OrderState"].ToString())
                                    {
                                        case "1":
                                            MWS1.WO3_Color = ucScheduleItem.WoScheduleColor.Waiting;
                                            break;
                                        case "2":
                                            MWS1.WO3_Color = ucScheduleItem.WoScheduleColor.Running;
                                            break;
                                        case "3":
                                            MWS1.WO3_Color = ucScheduleItem.WoScheduleColor.Finished;
                                            break;
                                    }
                                    break;
                            }
                        }
                        #endregion
                    }));
                };
                // RunWorkerAsync returns at once, so callers continue before the schedule is
                // shown. Two calls close together start two workers, and each one rebuilds all
                // slots.
                bw.RunWorkerAsync();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void Menu1_AfterMenuClick(string MenuCode)
        {
            // "MaterialAndBucket" reloads bucket materials, and "BucketStock" asks bucket stations
            // a1–a8 to reload their stock. Other menu codes do nothing here, and the manual
            // station M1 is not part of the stock refresh.
            switch (MenuCode)
            {
                case "MaterialAndBucket":
                    // Dispatcher.Invoke runs the reload on the UI thread; when called from the UI
                    // thread it runs directly.
                    GridSWS.Dispatcher.Invoke(new Action(() =>
                    {
                        BindBucketsInfo();
                    }));
                    break;
                case "BucketStock":
                    #region  获取工艺台库存
                    a1.GetMaterialStock();
                    a2.GetMaterialStock();
                    a3.GetMaterialStock();
                    a4.GetMaterialStock();
                    a5.GetMaterialStock();
                    a6.GetMaterialStock();
                    a7.GetMaterialStock();
                    a8.GetMaterialStock();
                    #endregion
                    break;
            }
        }
        private void Menu1_ChangeLang(string MenuCode)
        {

        }

        /// <summary>
        /// 强制结束工单
        /// </summary>
        /// <param name="BucketNo"></param>
        private void ForceEndingWorkOrder(string BucketNo)
        {
            try
            {
                // Nothing changes if the operator answers No to ending the running work order.
                if (MessageBox.Show("确定结束正在生产的工单?", "Message",
                    MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                    return;

                B_WorkOrder bll = new B_WorkOrder();

                // BucketNo is the string "1"–"8". The work order is ended in the database for that
                // machine number, and then the station's metering is stopped. Any other value
                // changes nothing, but the schedule is still refreshed.
                switch (BucketNo)
                {
                    case "1":
                        bll.EndWorkOrderForManualScale(1);
                        a1.MeteringStop();
                        break;
                    case "2":
                        bll.EndWorkOrderForManualScale(2);
                        a2.MeteringStop();
                        break;
                    case "3":
                        bll.EndWorkOrderForManualScale(3);
                        a3.MeteringStop();
                        break;
                    case "4":
                        bll.EndWorkOrderForManualScale(4);
                        a4.MeteringStop();
                        break;
                    case "5":
                        bll.EndWorkOrderForManualScale(5);
                        a5.MeteringStop();
                        break;
                    case "6":
                        bll.EndWorkOrderForManualScale(6);
                        a6.MeteringStop();
                        break;
                    case "7":
                        bll.EndWorkOrderForManualScale(7);
                        a7.MeteringStop();
                        break;
                    case "8":
                        bll.EndWorkOrderForManualScale(8);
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
        /// 工单插单
        /// </summary>
        /// <param name="BucketNo"></param>
        private void SwitchWorkOrder(string BucketNo)
        {
            try
            {
                if (MessageBox.Show("确定插单?", "Message",
                    MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                    return;

                // For each bucket, the current work order number goes to CheckSwitchWO, which
                // performs the switch in the database. Metering stops only when it returns true; a
                // refused switch shows its own message and leaves metering running.
                switch (BucketNo)
                {
                    case "1":
                        if (CheckSwitchWO(a1.workOrderFormula.WorkOrderNo, 1))
                            a1.MeteringStop();
                        break;
                    case "2":
                        if (CheckSwitchWO(a2.workOrderFormula.WorkOrderNo, 2))
                            a2.MeteringStop();
                        break;
                    case "3":
                        if (CheckSwitchWO(a3.workOrderFormula.WorkOrderNo, 3))
                            a3.MeteringStop();
                        break;
                    case "4":
                        if (CheckSwitchWO(a4.workOrderFormula.WorkOrderNo, 4))
                            a4.MeteringStop();
                        break;
                    case "5":
                        if (CheckSwitchWO(a5.workOrderFormula.WorkOrderNo, 5))
                            a5.MeteringStop();
                        break;
                    case "6":
                        if (CheckSwitchWO(a6.workOrderFormula.WorkOrderNo, 6))
                            a6.MeteringStop();
                        break;
                    case "7":
                        if (CheckSwitchWO(a7.workOrderFormula.WorkOrderNo, 7))
                            a7.MeteringStop();
                        break;
                    case "8":
                        if (CheckSwitchWO(a8.workOrderFormula.WorkOrderNo, 8))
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
        /// CheckSwitchWO
        /// </summary>
        /// <param name="WO"></param>
        /// <param name="BucketNo"></param>
        /// <returns></returns>
        private bool CheckSwitchWO(string WO, int BucketNo)
        {
            try
            {
                // Returns false with a message when the station has no current work order or there
                // is no order to insert; otherwise it switches and returns true.
                B_WorkOrder bll = new B_WorkOrder();

                if (string.IsNullOrEmpty(WO))
                {
                    MessageBox.Show("当前无工单在生产");
                    return false;
                }

                // The first row of GetSwitchWorkOrder supplies id and SortID, and Int32.Parse
                // throws on a non-numeric value. Example: a first row with id 42 and SortID 3
                // leads to SwitchWorkOrder(WO, 42, 3).
                System.Data.DataTable dt = bll.GetSwitchWorkOrder(BucketNo);

                int WoID = 0;
                int SortId = 0;

                if (dt.Rows.Count > 0)
                {
                    WoID = Int32.Parse(dt.Rows[0]["id"].ToString());
                    SortId = Int32.Parse(dt.Rows[0]["SortID"].ToString());
                }
                else
                {
                    MessageBox.Show("无新工单需要插单");
                    return false;
                }

                bll.SwitchWorkOrder(WO, WoID, SortId);

                return true;
            }
            catch
            {
                // The rethrow sends database or parse errors to the caller's catch, which shows
                // them; the caller's MeteringStop and bindWOSchedule are then skipped.
                throw;
            }
        }

        private void MWS_SwitchWorkOrder()
        {
            try
            {
                if (MessageBox.Show("确定插单?", "Message",
                    MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                    return;

                // The manual station goes through the same check with machine number 0, and M1's
                // metering stops only if the switch happened.
                if (CheckSwitchWO(M1.workOrderFormula.WorkOrderNo, 0))
                    M1.MeteringStop();

                bindWOSchedule();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void MWS_ForceEndingWorkOrder()
        {
            try
            {
                if (MessageBox.Show("确定结束正在生产的工单?", "Message",
                    MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                    return;

                B_WorkOrder bll = new B_WorkOrder();

                // Machine number 0 ends the manual station's order in the database before M1's
                // metering is stopped.
                bll.EndWorkOrderForManualScale(0);
                M1.MeteringStop();
                bindWOSchedule();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void scan()
        {
            try
            {
                #region 通讯上返条码
                // ScanBarcodeCOM holds five comma-separated fields for NetRs232: a port name, an
                // integer, a Parity enum number, an integer and a StopBits enum number. Example:
                // "COM3,9600,0,8,1" gives Parity.None and StopBits.One. With fewer than five
                // fields the method returns with no scanner and no lid polling, and a non-numeric
                // field makes int.Parse throw into the catch.
                string[] s = SysteSetting.ScanBarcodeCOM.Split(',');
                if (s.Count() < 5) return;
                nrs = new NetRs232(s[0], int.Parse(s[1]), (Parity)int.Parse(s[2]), int.Parse(s[3]), (StopBits)int.Parse(s[4]));
                // The handler is attached before Open, so data arriving right after the port opens
                // reaches QueryBarcode through nrs_DataReceived.
                nrs.DataReceived += nrs_DataReceived;

                bool nrsState = nrs.Open();

                #endregion
                #region plc系统检测桶盖开启状态 & 读取桶号对应的料桶
                Device dd1 = LoadDeviceXml.listDeviceServices.Where(d => d.Name == "SWS1").FirstOrDefault().listGroups.Where(d => d.Name == "BucketsAndBarcode").FirstOrDefault().listDevices.Where(p => p.Title == "IsBucketOpen").FirstOrDefault();
                Device dd2 = LoadDeviceXml.listDeviceServices.Where(d => d.Name == "SWS2").FirstOrDefault().listGroups.Where(d => d.Name == "BucketsAndBarcode").FirstOrDefault().listDevices.Where(p => p.Title == "IsBucketOpen").FirstOrDefault();
                // The lid poll runs in a BackgroundWorker loop with no exit condition. Each round
                // issues one read per PLC for the IsBucketOpen inputs, and the results arrive
                // asynchronously in the ReadSeriesDataComplete handlers, not here.
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += (object send, DoWorkEventArgs args) =>
                {
                    while (true)
                    {
                        if (!SWS1OnLine) OpenedBucketQty1 = 0;
                        if (!SWS2OnLine) OpenedBucketQty2 = 0;

                        // The polling thread calls ds1 and dd1 without null checks. A missing
                        // "SWS1" service or "IsBucketOpen" device throws here; the error is logged
                        // and the next round runs a second later.
                        try
                        {
                        fpBarcodeRead1.ReadSeriesData(ds1.IP, int.Parse(ds1.Port), ds1.StationNo, CommandCode.X, dd1.IO_Address, dd1.Length);
                        fpBarcodeRead2.ReadSeriesData(ds2.IP, int.Parse(ds2.Port), ds2.StationNo, CommandCode.X, dd2.IO_Address, dd2.Length);
                        }
                        catch (Exception ex)
                        {
                            Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.Exception);
                        }
                        System.Threading.Thread.Sleep(1000);
                    }
                };
                bw.RunWorkerAsync();
                #endregion
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.Exception);
            }
        }

        private void nrs_DataReceived(object sender, string data)
        {
            try
            {
                // QueryBarcode rethrows everything, so this handler is where scan-side failures
                // are shown and logged.
                QueryBarcode(data);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.Exception);
            }
        }

        private void fpBarcodeRead1_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // The count is rebuilt from zero on every read. The bucket number is characters 3 and
            // 4 of the point key minus 10; for example, a key with "13" at those positions gives
            // bucket 3. Value "0" sets the bucket locked, and "1" counts as open. Numbers outside
            // 1–4 set no station but are still counted when open.
            OpenedBucketQty1 = 0;
            int No;
            foreach (string Key in pointValue.Keys)
            {
                No = int.Parse(Key.Substring(3, 2)) - 10;
                switch (No)
                {
                    case 1:
                        a1.workOrderFormula.BucketLocking = (pointValue[Key] == "0");
                        break;
                    case 2:
                        a2.workOrderFormula.BucketLocking = (pointValue[Key] == "0");
                        break;
                    case 3:
                        a3.workOrderFormula.BucketLocking = (pointValue[Key] == "0");
                        break;
                    case 4:
                        a4.workOrderFormula.BucketLocking = (pointValue[Key] == "0");
                        break;
                }

                if (pointValue[Key] == "1")
                {
                    OpenedBucketQty1++;
                    // With several lids open, the last key read wins. The number only matters when
                    // the total count is 1, the only case in which QueryBarcode compares it.
                    OpenedBucketNo1 = No;
                }
            }

            // With no open lid the number returns to 0, so no bucket number is left over from an
            // earlier read.
            if (OpenedBucketQty1 == 0)
                OpenedBucketNo1 = 0;
        }

        private void fpBarcodeRead2_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            OpenedBucketQty2 = 0;
            int No;
            foreach (string Key in pointValue.Keys)
            {
                // Same key decoding as the SWS1 handler, mapped to buckets 5–8 and stations a5–a8;
                // "15" at positions 3–4 gives bucket 5.
                No = int.Parse(Key.Substring(3, 2)) - 10;
                switch (No)
                {
                    case 5:
                        a5.workOrderFormula.BucketLocking = (pointValue[Key] == "0");
                        break;
                    case 6:
                        a6.workOrderFormula.BucketLocking = (pointValue[Key] == "0");
                        break;
                    case 7:
                        a7.workOrderFormula.BucketLocking = (pointValue[Key] == "0");
                        break;
                    case 8:
                        a8.workOrderFormula.BucketLocking = (pointValue[Key] == "0");
                        break;
                }

                if (pointValue[Key] == "1")
                {
                    OpenedBucketQty2++;
                    OpenedBucketNo2 = No;
                }
            }

            if (OpenedBucketQty2 == 0)
                OpenedBucketNo2 = 0;
        }

        private void QueryBarcode(string data)
        {
            // The alarm record is prepared up front with the barcode as its note. It is written to
            // the log only if a branch below sets AlarmCode.
            AlarmModel AM = new AlarmModel();
            AM.AlarmNote = data;
            AM.AlarmGroup = "E3";

            try
            {
                B_MainForm BL = new B_MainForm();

                // IsValidBarcode returns either one of the alarm codes 91–94 or a value that the
                // default branch treats as a bucket number. Each alarm code is written to the
                // PLCs, shown in a modal alarm box with its resource text, and logged.
                int i = BL.IsValidBarcode(data);

                switch (i)
                {
                    case 91:
                        WriteScanData(i);
                        // Dispatcher.Invoke with ShowDialog blocks this thread until the operator
                        // closes the box, so the alarm log entry is written only after that.
                        Application.Current.Dispatcher.Invoke(new Action(() => { new WMsgBox("ALARM", "91: " + Application.Current.FindResource("A0011").ToString(), true).ShowDialog(); }));
                        AM.AlarmCode = "91";
                        AM.AlarmMsg = "A0011";
                        break;
                    case 92:
                        WriteScanData(i);
                        Application.Current.Dispatcher.Invoke(new Action(() => { new WMsgBox("ALARM", "92: " + Application.Current.FindResource("A0012").ToString(), true).ShowDialog(); }));
                        AM.AlarmCode = "92";
                        AM.AlarmMsg = "A0012";
                        break;
                    case 93:
                        WriteScanData(i);
                        Application.Current.Dispatcher.Invoke(new Action(() => { new WMsgBox("ALARM", "93: " + Application.Current.FindResource("A0013").ToString(), true).ShowDialog(); }));
                        AM.AlarmCode = "93";
                        AM.AlarmMsg = "A0013";
                        break;
                    case 94:
                        WriteScanData(i);
                        Application.Current.Dispatcher.Invoke(new Action(() => { new WMsgBox("ALARM", "94: " + Application.Current.FindResource("A0014").ToString(), true).ShowDialog(); }));
                        AM.AlarmCode = "94";
                        AM.AlarmMsg = "A0014";
                        break;
                    default:
                        // More than one open lid across both PLCs writes code 96 and shows an
                        // alarm. It sets no AlarmCode, so nothing is logged.
                        if (OpenedBucketQty1 + OpenedBucketQty2 > 1)
                        {
                            WriteScanData(96);
                            Application.Current.Dispatcher.Invoke(new Action(() => { new WMsgBox("ALARM", "96:多个桶盖被打开", true).ShowDialog(); }));
                        }
                        else if (OpenedBucketQty1 + OpenedBucketQty2 == 1)
                        {
                            // With exactly one open lid, the value must equal the open bucket
                            // number reported by either PLC. Example: SWS1 reports only bucket 3
                            // open (count 1, number 3) and SWS2 none (number 0). A result of 3 is
                            // accepted, while a result of 5 writes code 95 and logs alarm A0015.
                            if (i != OpenedBucketNo1 && i != OpenedBucketNo2)
                            {
                                WriteScanData(95);
                                Application.Current.Dispatcher.Invoke(new Action(() => { new WMsgBox("ALARM", "95: " + Application.Current.FindResource("A0015").ToString(), true).ShowDialog(); }));
                                AM.AlarmCode = "95";
                                AM.AlarmMsg = "A0015";
                            }
                            else
                            {
                                // On a match, the bucket number is written, the barcode is
                                // registered to the bucket, every bucket station reloads its
                                // stock, and a confirmation box with the barcode is shown.
                                WriteScanData(i);
                                BL.AddBarcodeToBucketForManualScale(data);
                                #region  获取工艺台库存
                                a1.GetMaterialStock();
                                a2.GetMaterialStock();
                                a3.GetMaterialStock();
                                a4.GetMaterialStock();
                                a5.GetMaterialStock();
                                a6.GetMaterialStock();
                                a7.GetMaterialStock();
                                a8.GetMaterialStock();
                                #endregion

                                Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    new WMsgBox(Application.Current.FindResource("A0047").ToString(), data).ShowDialog();
                                }));

                            }
                        }
                        else
                        {
                            // With no open lid, the value is written to the PLCs without a dialog
                            // or a log entry.
                            WriteScanData(i);
                        }
                        break;
                }

                if (!string.IsNullOrEmpty(AM.AlarmCode))
                    BL.AddAlarmLog(AM);
            }
            catch
            {

                // The rethrow hands failures to nrs_DataReceived, which shows and logs them.
                throw;
            }
        }

        private void WriteScanData(int i)
        {
            try
            {
                // Four addresses are looked up on each call: the scan-complete flag and the
                // open-bucket register on each PLC. Each array pairs an address with its value:
                // "1" for the flag, and i as formatted by Convert10To16 with width 4 for the
                // register.
                Device d1 = LoadDeviceXml.listDeviceServices.Where(d => d.Name == "SWS1").FirstOrDefault().listGroups.Where(d => d.Name == "BucketsAndBarcode").FirstOrDefault().listDevices.Where(p => p.Title == "BarcodeScanComplete").FirstOrDefault();
                Device d2 = LoadDeviceXml.listDeviceServices.Where(d => d.Name == "SWS1").FirstOrDefault().listGroups.Where(d => d.Name == "BucketsAndBarcode").FirstOrDefault().listDevices.Where(p => p.Title == "BucketOpenNo").FirstOrDefault();
                Device d3 = LoadDeviceXml.listDeviceServices.Where(d => d.Name == "SWS2").FirstOrDefault().listGroups.Where(d => d.Name == "BucketsAndBarcode").FirstOrDefault().listDevices.Where(p => p.Title == "BarcodeScanComplete").FirstOrDefault();
                Device d4 = LoadDeviceXml.listDeviceServices.Where(d => d.Name == "SWS2").FirstOrDefault().listGroups.Where(d => d.Name == "BucketsAndBarcode").FirstOrDefault().listDevices.Where(p => p.Title == "BucketOpenNo").FirstOrDefault();
                string[,] sa = new string[,]
                {
                        {d1.IO_Address, "1"},
                        {d2.IO_Address, new Common.Function().Convert10To16(i,4)}
                    };

                string[,] sb = new string[,]
                {
                        {d3.IO_Address, "1"},
                        {d4.IO_Address, new Common.Function().Convert10To16(i,4)}
                    };

                // SWS1 receives the write only when i is 4 or less, while SWS2 receives it on
                // every call. Codes 5–8 and 91–96 therefore reach SWS2 alone.
                if (i <= 4)
                {
                    fpBarcodeWrite11.WriteMixedData(ds1.IP, int.Parse(ds1.Port), ds1.StationNo, CommandCode.Y, sa);
                }
                fpBarcodeWrite21.WriteMixedData(ds2.IP, int.Parse(ds2.Port), ds2.StationNo, CommandCode.Y, sb);
                // Clearing WaitingScan ends any pending four-second wait in a write-complete
                // handler, so that handler skips its reset write for the previous scan.
                WaitingScan = false;
            }
            catch (Exception ex)
            {
                // Errors, including a failed device lookup, are logged and not rethrown, so
                // QueryBarcode carries on with its dialog and alarm logging.
                Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }

        private void fpBarcodeWrite11_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // Acts only when the first value returned for the write is "0". It then waits up to
            // four one-second steps, and a WriteScanData call during the wait clears WaitingScan
            // and cancels the reset. Example: a new scan 2.5 seconds in stops the loop after its
            // third sleep, and no reset is written.
            if (pointValue[pointValue.Keys.First()] == "0")
            {
                WaitingScan = true;
                using (Task ta = new Task(() =>
                    {
                        int i = 0;
                        while (i < 4 && WaitingScan)
                        {
                            Thread.Sleep(1000);
                            i++;
                        }
                    }))
                {
                    ta.Start();
                    // ta.Wait blocks the thread that raised the completion event for up to four
                    // seconds.
                    ta.Wait();
                }

                // No new scan arrived, so the SWS1 scan-complete flag is written back to "0" and
                // the bucket register to Convert10To16(0,4). This goes through fpBarcodeWrite12,
                // which has no completion handler, so the reset does not start another wait.
                if (WaitingScan)
                {
                    Device d1 = LoadDeviceXml.listDeviceServices.Where(d => d.Name == "SWS1").FirstOrDefault().listGroups.Where(d => d.Name == "BucketsAndBarcode").FirstOrDefault().listDevices.Where(p => p.Title == "BarcodeScanComplete").FirstOrDefault();
                    Device d2 = LoadDeviceXml.listDeviceServices.Where(d => d.Name == "SWS1").FirstOrDefault().listGroups.Where(d => d.Name == "BucketsAndBarcode").FirstOrDefault().listDevices.Where(p => p.Title == "BucketOpenNo").FirstOrDefault();
                    string[,] s = new string[,]
                    {
                        {d1.IO_Address, "0"},
                        {d2.IO_Address, new Common.Function().Convert10To16(0,4)}
                    };

                    fpBarcodeWrite12.WriteMixedData(ds1.IP, int.Parse(ds1.Port), ds1.StationNo, CommandCode.Y, s);
                }
            }
        }

        private void fpBarcodeWrite21_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // Same wait-and-reset sequence as the SWS1 handler, for the SWS2 PLC, with the reset
            // sent through fpBarcodeWrite22.
            if (pointValue[pointValue.Keys.First()] == "0")
            {
                WaitingScan = true;
                using (Task ta = new Task(() =>
                {
                    int i = 0;
                    while (i < 4 && WaitingScan)
                    {
                        Thread.Sleep(1000);
                        i++;
                    }
                }))
                {
                    ta.Start();
                    ta.Wait();
                }

                if (WaitingScan)
                {
                    Device d1 = LoadDeviceXml.listDeviceServices.Where(d => d.Name == "SWS2").FirstOrDefault().listGroups.Where(d => d.Name == "BucketsAndBarcode").FirstOrDefault().listDevices.Where(p => p.Title == "BarcodeScanComplete").FirstOrDefault();
                    Device d2 = LoadDeviceXml.listDeviceServices.Where(d => d.Name == "SWS2").FirstOrDefault().listGroups.Where(d => d.Name == "BucketsAndBarcode").FirstOrDefault().listDevices.Where(p => p.Title == "BucketOpenNo").FirstOrDefault();
                    string[,] s = new string[,]
                    {
                        {d1.IO_Address, "0"},
                        {d2.IO_Address, new Common.Function().Convert10To16(0,4)}
                    };

                    fpBarcodeWrite22.WriteMixedData(ds2.IP, int.Parse(ds2.Port), ds2.StationNo, CommandCode.Y, s);
                }
            }
        }

        /// <summary>
        /// 供料转盘（SWS1）触发称量
        /// </summary>
        private void SWS1_MachineRun(string s)
        {
        }
        /// <summary>
        /// 供料转盘（SWS1）触发称量
        /// </summary>
        private void SWS_MachineRun1(string s)
        {
            try
            {
                // Returns without action when cs01 is missing or the SWS1 PLC is not connected.
                // Only "1"–"4" are handled; any other string does nothing.
                if (cs01 == null) return;
                if (!cs01.plcConnectionState.PLCState) return;
                switch (s)
                {
                    case "1":
                        if (a1 != null)
                        {
                            // RunMetering is called only when the station is not already metering,
                            // so a repeated trigger during a run is ignored.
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
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 供料转盘（SWS2）触发称量
        /// </summary>
        private void SWS_MachineRun2(string s)
        {
            try
            {
                // Gated on the SWS2 connection state and handles only "5"–"8", with the same
                // already-metering check as SWS_MachineRun1.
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
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void MWS1_MachineRun()
        {
            try
            {
                if (cs03 == null)
                {
                    return;
                }
                // The manual station runs only while the connection state created with "0" reports
                // the PLC connected.
                if (!cs03.plcConnectionState.PLCState)
                {
                    return;
                }
                if (M1 != null)
                {
                    // The manual station's running state is read from M1.meterFlag.Metering,
                    // whereas the bucket stations use workOrderFormula.Metering.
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
