/*
 * Hosts the main window for a single weighing machine: on load it builds a settings object from
 * SysteSetting, picks a scale template by FunctionType, wires its events, and lays out bucket
 * tiles and per-scale batch tiles whose bindings point at the template's live-value objects. A
 * six-row work-order schedule is refreshed from the database at start-up, on static B_MainForm
 * events and whenever the template reports a work-order state change. Menu, login and
 * function-button handlers route user actions into the template held in ct, which is checked for
 * null because it is only created in Window_Loaded. Closing is allowed only in certain running
 * states and after a confirmation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using Common;
using AutoScale.Business.CustomModel;
using CustomScale.Business.Common.SystemManage.SystemClass;
using AutoScale.Forms;
using System.Threading.Tasks;
using AutoScale.BLL;
using AutoScale.Business.Common.SystemClass;
using System.Windows.Controls;
using UserAuthority.Common;
using System.Windows.Forms;
using CustomScale.Business.Common.SystemManage;
using SystemEnum = CustomScale.Business.Common.SystemManage.SystemEnum;
using AutoScale.Model;
using AutoScale.BLL.Forms;
using System.ComponentModel;
using UserAuthority.Model;
using UserAuthority.DAL;
using UserAuthority.BLL;
namespace AutoScale
{
    public partial class AutoSingleMachine : BaseWindow
    {
        /// <summary>
        /// Scale template created in Window_Loaded according to FunctionType; it stays null before
        /// that and for any FunctionType other than 0 or 1, which is why most handlers test it
        /// before use.
        /// </summary>
        CustomScale.CustomTemplate ct;
        /// <summary>
        /// Backing list for the schedule grid dddd; the code keeps it at exactly six rows, padding
        /// with blank models when fewer work orders exist.
        /// </summary>
        private ObservableCollection<AutoScale.Business.CustomModel.WorkOrderModel> ocWorkOrderModel = new ObservableCollection<AutoScale.Business.CustomModel.WorkOrderModel>();
        /// <summary>
        /// Settings snapshot built once in Window_Loaded and handed to the template, the bucket
        /// layout and the batch layout; deleg1 later writes the operator name into it.
        /// </summary>
        SystemSetting systemSetting;
        public AutoSingleMachine()
        {
            InitializeComponent();
            
        }

        /// <summary>
        /// Start-up sequence: starts the clock, binds the schedule, subscribes to refresh events,
        /// loads work orders in the background, then builds the template and the tiles that bind to
        /// it. Any exception stops the remaining steps and is only logged, so a failure part way
        /// leaves the window partly built.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Alarm text shown in ErrorMsg is drawn in red.
                ErrorMsg.FontColor = AutoScale.UserControls.uc.CellFontColor.Red;

                this.LineNo.Text = "#" + Common.Mtd.MachineID;

                // Background clock that never ends: each second it marshals synchronously to the
                // UI thread to show the date as year/month/day and the time in 24-hour form, so
                // the display lags real time by at most about one second.
                Task taskTime = new Task(() =>
                {
                    while (true)
                    {
                        GridTime.Dispatcher.Invoke(new Action(() =>
                        {
                            DateTime time = DateTime.Now;
                            EquipDate.Text = time.ToString("yyyy/MM/dd");
                            EquipTime.Text = time.ToString("HH:mm:ss");
                        }));
                        System.Threading.Thread.Sleep(1000);
                    }

                });
                taskTime.Start();


                // Fills the schedule with six blank rows before any data arrives, so the grid has
                // its full height even if the database load fails or returns nothing.
                while (ocWorkOrderModel.Count < 6)
                {
                    ocWorkOrderModel.Add(new AutoScale.Business.CustomModel.WorkOrderModel());
                }
                dddd.ItemsSource = ocWorkOrderModel;

                // Static event raised elsewhere when the work-order list changes; it reloads the
                // whole schedule from the database.
                B_MainForm.RefreshWorkOrder += new B_MainForm.ParamEventArgs(() =>
                {
                    this.WorkOrderSechdule_Refresh();
                });
                
                // Static event carrying a work-order number and batch; it is forwarded to the
                // template with the finished flag set to true rather than reloading the list.
                B_MainForm.UpdateWorkOrderBatch += new B_MainForm.UpdateWorkOrderBatchEventArgs((WorkOderNo,Batch) =>
                {
                    this.WorkOrderSechdule_Refresh(WorkOderNo,Batch);
                });


                // Database check and first schedule load run off the UI thread so a slow query
                // does not block the window; the error dialog is marshalled back to the UI
                // dispatcher because it cannot be shown from the worker.
                Task taskWorkOrderBatch = new Task(() =>
                {
                    if (!Common.Mtd.DatabaseConnectionOK)
                    {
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

                taskWorkOrderBatch.Start();

                // EachScaleBucketNum is 1 only when FunctionType is 1 and 2 for every other value;
                // LoadBucket uses it to choose between a one-row and a two-row bucket layout.
                systemSetting = new SystemSetting()
                {
                    ScaleNum = SysteSetting.ScaleNum,
                    EachScaleBucketNum = SysteSetting.FunctionType == 1 ? 1 : 2,
                    BU_Code = SysteSetting.BU_Code,
                    BucketLowGaugeValue = SysteSetting.BucketLowGaugeValue,
                    ContinuousProduction = SysteSetting.ContinuousProduction,
                    CreateBarcode = SysteSetting.CreateBarcode,
                    FoolProofing = SysteSetting.FoolProofing,
                    MachineID = SysteSetting.MachineID,
                    MESExist = SysteSetting.MESExist,
                    PrintBarcode = SysteSetting.PrintBarcode,
                    ScanBarcodeCOM = SysteSetting.ScanBarcodeCOM,
                    Scale2Num = SysteSetting.Scale2Num,
                    CommType = SysteSetting.CommType
                };

                // Looks up the printer configuration for the normal station name and for its error
                // counterpart; FirstOrDefault yields null when no entry matches, and that null is
                // passed to the template unchanged.
                var printBarcode = AutoScale.Business.Common.SystemClass.LoadDeviceXml.newPrintBarcodes.Where(sn => sn.StationName == "MMicroScale01").FirstOrDefault();
                var printBarcodeErr = AutoScale.Business.Common.SystemClass.LoadDeviceXml.newPrintBarcodes.Where(sn => sn.StationName == "MMicroScale01Error").FirstOrDefault();

                // FunctionType 1 selects the one-bucket-per-scale template and 0 the two-bucket
                // template, matching EachScaleBucketNum set above.
                if (SysteSetting.FunctionType == 1)
                {
                    ct = new CustomScale.AScaleForABarrels(printBarcode, printBarcodeErr, systemSetting);
                }
                else if (SysteSetting.FunctionType == 0)
                {
                    ct = new CustomScale.AScaleForTwoBarrels(printBarcode, printBarcodeErr, systemSetting);
                }

                ct.Margin = new Thickness(0, 10, 10, 10);

                // Wires the template's callbacks to this window: stock changes, work-order state
                // changes (which reload the schedule), manual formula selection, batch completion
                // and the license check.
                ct.MaterialStockChange += new CustomScale.CustomTemplate.MaterialStockChangeEventArgs(Machine_MaterialStockChange);

                ct.WorkOrderStateChange += new CustomScale.CustomTemplate.WorkOrderStateChangeEventArgs(Machine_WorkOrderStateChange);

                ct.FormualToChoose += new CustomScale.CustomTemplate.ButtonActionEventArgs(Machine_FormualToChoose);

                ct.WorkOrderBatchChange += new CustomScale.CustomTemplate.WorkOrderBatchChangeEventArgs(Machine_WorkOrderBatchChange);

                ct.LicenseEvent += new CustomScale.CustomTemplate.CustomActionEventArgs(ct_LicenseEvent);

                // These data contexts are the sources against which the string binding paths built
                // in LoadBucket and LoadWorkOrderBatch are resolved, so the property names in
                // those paths must exist on the template's notify objects.
                this.ErrorMsg.DataContext = ct.Alarm;

                this.FunBtn.DataContext = ct.MachineParametersNotify;

                this.ScaleTanks.DataContext = ct.bucketRealValueNotify;

                this.ScaleBatchQueue.DataContext = ct.MeasuringRealValue;

                this.Barcode.DataContext = ct.BarcodeNotify;

                this.ErrorBarcodeGrid.DataContext = ct.BarcodeNotify;

                // The template itself is placed in PLCStateGrid; the tiles added next only display
                // its values through bindings.
                PLCStateGrid.Children.Add(ct);

                LoadBucket(systemSetting);

                LoadWorkOrderBatch(systemSetting);
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// License callback for the template: runs the dongle check and returns its state, and any
        /// exception during the check is reported as false so the template treats the license as
        /// invalid.
        /// </summary>
        private bool ct_LicenseEvent(object obj)
        {
            try
            {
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
        /// Builds the bucket strip in ScaleTanks: first a header column of unbound tiles, then one
        /// bound tile per bucket. With two buckets per scale the strip has two rows and each scale
        /// takes one column holding two tiles; with one bucket each scale takes its own column in a
        /// single row.
        /// </summary>
        private void LoadBucket(SystemSetting systemSetting)
        {
            try
            {

                // Two-bucket layout adds two grid rows; the one-bucket layout instead resizes the
                // outer grid so the bucket area gets 4.5 parts of height against 6.5 for the row
                // below it.
                if (systemSetting.EachScaleBucketNum == 2)
                {
                    this.ScaleTanks.RowDefinitions.Add(new RowDefinition());
                    this.ScaleTanks.RowDefinitions.Add(new RowDefinition());
                }
                else
                {
                    this.BucketWorkOrderGrid.RowDefinitions[0].Height = new GridLength(4.5, GridUnitType.Star);
                    this.BucketWorkOrderGrid.RowDefinitions[1].Height = new GridLength(6.5, GridUnitType.Star);
                }

                AutoScale.UserControls.ccBucket tmp_bucket;

                // Header tiles have the bucket graphic hidden and the placeholder shown, and all
                // sit in column 0. In the two-bucket case i = 0 lands in row 1 and i = 1 in row 0,
                // and only the odd pass adds a column, so the header uses a single column across
                // both rows.
                for (int i = 0; i < systemSetting.EachScaleBucketNum; i++)
                {
                    tmp_bucket = new AutoScale.UserControls.ccBucket();

                    tmp_bucket.OutsideCornerRadius = new CornerRadius(3, 3, 0, 3);

                    tmp_bucket.OutsideThickness = new Thickness(2, 2, 0, 2);

                    tmp_bucket.InsideCornerRadius = new CornerRadius(1.5);

                    tmp_bucket.InsideThickness = new Thickness(2, 2, 1, 2);

                    tmp_bucket.showBucket = Visibility.Hidden;

                    tmp_bucket.NotshowBucket = Visibility.Visible;

                    this.ScaleTanks.Children.Add(tmp_bucket);

                    Grid.SetColumn(tmp_bucket, 0);

                    // Even index in the two-bucket layout means the lower row; its top border is
                    // thinned to 1 so it meets the upper tile's bottom border of 1 without
                    // doubling up.
                    if (i % 2 == 0 && systemSetting.EachScaleBucketNum == 2)
                    {
                        tmp_bucket.OutsideThickness = new Thickness(2, 1, 0, 2);
                        Grid.SetRow(tmp_bucket, 1);
                    }
                    else
                    {
                        if (systemSetting.EachScaleBucketNum == 2)
                        {
                            tmp_bucket.OutsideThickness = new Thickness(2, 2, 0, 1);
                        }
                        else
                        {
                            tmp_bucket.OutsideThickness = new Thickness(2, 2, 0, 2);
                        }
                        this.ScaleTanks.ColumnDefinitions.Add(new ColumnDefinition());
                        Grid.SetRow(tmp_bucket, 0);
                    }
                }

                // Bucket tiles are numbered from 1 to ScaleNum × EachScaleBucketNum, for example 1
                // to 6 for three scales with two buckets each; every tile gets the click handler
                // that opens parameter editing.
                for (int i = 1; i <= systemSetting.ScaleNum * systemSetting.EachScaleBucketNum; i++)
                {
                    tmp_bucket = new AutoScale.UserControls.ccBucket();
                    tmp_bucket.ccClick += new AutoScale.UserControls.ccBucket.OnClickEventArgs(ccbTitle_ccClick);
                    tmp_bucket.OutsideCornerRadius = new CornerRadius(3, 3, 3, 3);
                    tmp_bucket.OutsideThickness = new Thickness(2, 2, 0, 2);
                    tmp_bucket.InsideCornerRadius = new CornerRadius(1.5);
                    tmp_bucket.InsideThickness = new Thickness(2, 2, 1, 2);
                    tmp_bucket.showBucket = Visibility.Visible;
                    tmp_bucket.NotshowBucket = Visibility.Hidden;

                    // j is the highest bucket number in the same column: for two buckets per
                    // scale, i = 3 gives Ceiling(1.5) × 2 = 4, so buckets 3 and 4 share j = 4; for
                    // one bucket per scale j is just i. It is compared with the total to find the
                    // last column, which receives a right-hand border.
                    int j = systemSetting.EachScaleBucketNum == 2 ? (int)Math.Ceiling((double)i / 2) * 2 : i;

                    if (j <= systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)
                    {
                        tmp_bucket.showBucket = Visibility.Visible;
                        // Each property binds to a numbered member of the template's bucket notify
                        // object, formatted with two digits, so bucket 3 binds to
                        // BucketRealTimeValueNotify_NO_03.LowLevel and so on. BucketNO is set only
                        // here, and the click handler ignores tiles without one.
                        tmp_bucket.SetBinding(AutoScale.UserControls.ccBucket.xLowLevel, string.Format("BucketRealTimeValueNotify_NO_{0:00}.LowLevel", i));
                        tmp_bucket.SetBinding(AutoScale.UserControls.ccBucket.xMaterialNO, string.Format("BucketRealTimeValueNotify_NO_{0:00}.MaterialNo", i));
                        tmp_bucket.SetBinding(AutoScale.UserControls.ccBucket.xMeasurement, string.Format("BucketRealTimeValueNotify_NO_{0:00}.MeasuringFlag", i));
                        tmp_bucket.SetBinding(AutoScale.UserControls.ccBucket.xshowBucketLock, string.Format("BucketRealTimeValueNotify_NO_{0:00}.showBucketLock", i));
                        tmp_bucket.SetBinding(AutoScale.UserControls.ccBucket.xBucketLock, string.Format("BucketRealTimeValueNotify_NO_{0:00}.BucketNoLock", i));
                        tmp_bucket.SetBinding(AutoScale.UserControls.ccBucket.xMaterialStock, string.Format("BucketRealTimeValueNotify_NO_{0:00}.BucketNoStock", i));
                        tmp_bucket.SetBinding(AutoScale.UserControls.ccBucket.xBucketType, string.Format("BucketRealTimeValueNotify_NO_{0:00}.BucketType", i));
                        tmp_bucket.SetBinding(AutoScale.UserControls.ccBucket.xWorkOrderNO, string.Format("BucketRealTimeValueNotify_NO_{0:00}.WorkOrderNO", i));
                        tmp_bucket.BucketNO = i.ToString();
                    }

                    this.ScaleTanks.Children.Add(tmp_bucket);


                    // Column for the bucket: with two buckets per scale i = 1, 2 go to column 1
                    // and i = 3, 4 to column 2, leaving column 0 for the header; with one bucket
                    // per scale the column equals i.
                    Grid.SetColumn(tmp_bucket, systemSetting.EachScaleBucketNum == 2 ? (int)Math.Ceiling((double)i / 2) : i);

                    // Lower-row tile of a pair: the left border is dropped so neighbours share one
                    // edge, and only the tile in the last column gets a right border of 2.
                    if (i % 2 == 0 && systemSetting.EachScaleBucketNum == 2)
                    {
                        if (j == systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)
                        {
                            tmp_bucket.OutsideThickness = new Thickness(0, 1, 2, 2);
                        }
                        else
                        {
                            tmp_bucket.OutsideThickness = new Thickness(0, 1, 0, 2);
                        }

                        Grid.SetRow(tmp_bucket, 1);
                    }
                    else
                    {
                        // Upper-row tile, or every tile in the one-bucket layout: only odd i in
                        // the two-bucket case, or every i in the one-bucket case, adds a column,
                        // so exactly one column is added per scale. Example: three scales with two
                        // buckets add columns on i = 1, 3, 5, giving columns 1 to 3 after the
                        // header.
                        if (j == systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)
                        {
                            if (systemSetting.EachScaleBucketNum == 2)
                            {
                                tmp_bucket.OutsideThickness = new Thickness(0, 2, 2, 1);
                            }
                            else
                            {
                                tmp_bucket.OutsideThickness = new Thickness(0, 2, 2, 2);
                            }
                        }
                        else
                        {
                            if (systemSetting.EachScaleBucketNum == 2)
                            {
                                tmp_bucket.OutsideThickness = new Thickness(0, 2, 0, 1);
                            }
                            else
                            {
                                tmp_bucket.OutsideThickness = new Thickness(0, 2, 0, 2);
                            }

                        }
                        this.ScaleTanks.ColumnDefinitions.Add(new ColumnDefinition());
                        Grid.SetRow(tmp_bucket, 0);
                    }
                }
            }
            catch (Exception Ex)
            {
                Common.Log.GetIns().WriteErrorLog(Ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// Builds the per-scale batch strip in ScaleBatchQueue: a header tile in column 0 with the
        /// scale graphic hidden, then one bound tile per scale in columns 1 to ScaleNum, each with
        /// its own column definition.
        /// </summary>
        private void LoadWorkOrderBatch(SystemSetting systemSetting)
        {
            try
            {
                AutoScale.UserControls.ccWorkOrderBatch tmp;

                tmp = new AutoScale.UserControls.ccWorkOrderBatch();

                tmp.InsideTopCornerRadius = new CornerRadius(3);

                tmp.OutsideTopThickness = new Thickness(2, 2, 0, 2);

                tmp.InsideTopCornerRadius = new CornerRadius(1.5);

                tmp.InsideTopThickness = new Thickness(2, 2, 1, 2);

                tmp.OutsideBottomCornerRadius = new CornerRadius(3);

                tmp.OutsideBottomThickness = new Thickness(2, 2, 0, 2);

                tmp.InsideBottomCornerRadius = new CornerRadius(1.5);

                tmp.InsideBottomThickness = new Thickness(2, 2, 1, 2);

                tmp.showScale = Visibility.Hidden;

                tmp.NotshowScale = Visibility.Visible;

                this.ScaleBatchQueue.ColumnDefinitions.Add(new ColumnDefinition());

                this.ScaleBatchQueue.Children.Add(tmp);

                Grid.SetRow(tmp, 0);

                Grid.SetColumn(tmp, 0);

                // For each scale the tile drops its left outer border so adjacent tiles share an
                // edge, and the last scale (i equal to ScaleNum) gets a right border of 2 to close
                // the strip.
                for (int i = 1; i <= systemSetting.ScaleNum; i++)
                {
                    tmp = new AutoScale.UserControls.ccWorkOrderBatch();

                    this.ScaleBatchQueue.ColumnDefinitions.Add(new ColumnDefinition());
                    this.ScaleBatchQueue.Children.Add(tmp);

                    tmp.OutsideTopCornerRadius = new CornerRadius(3);

                    tmp.InsideTopCornerRadius = new CornerRadius(1.5);

                    tmp.InsideTopThickness = new Thickness(1, 2, 1, 2);

                    tmp.OutsideBottomCornerRadius = new CornerRadius(3);

                    tmp.InsideBottomCornerRadius = new CornerRadius(1.5);

                    tmp.InsideBottomThickness = new Thickness(1.2);

                    tmp.showScale = Visibility.Visible;

                    tmp.NotshowScale = Visibility.Hidden;

                    if (i <= systemSetting.ScaleNum)
                    {
                        if (i == systemSetting.ScaleNum)
                        {
                            tmp.OutsideBottomThickness = new Thickness(0, 2, 2, 2);
                            tmp.OutsideTopThickness = new Thickness(0, 2, 2, 2);
                        }
                        else
                        {
                            tmp.OutsideTopThickness = new Thickness(0, 2, 0, 2);
                            tmp.OutsideBottomThickness = new Thickness(0, 2, 0, 2);
                        }

                        // Bindings resolve against the template's measuring object using two-digit
                        // numbered members, so scale 2 binds to
                        // MeasuringScaleRealValue_NO_02.WorkOrderNo, .Batch, the set and actual
                        // totals, the live weight, the set value and both alarms.
                        tmp.SetBinding(AutoScale.UserControls.ccWorkOrderBatch.xWorkOrderNo, string.Format("MeasuringScaleRealValue_NO_{0:00}.WorkOrderNo", i));
                        tmp.SetBinding(AutoScale.UserControls.ccWorkOrderBatch.xBatch, string.Format("MeasuringScaleRealValue_NO_{0:00}.Batch", i));
                        tmp.SetBinding(AutoScale.UserControls.ccWorkOrderBatch.xSetTotalValue, string.Format("MeasuringScaleRealValue_NO_{0:00}.SetTotalValue", i));
                        tmp.SetBinding(AutoScale.UserControls.ccWorkOrderBatch.xActualTotalValue, string.Format("MeasuringScaleRealValue_NO_{0:00}.ActualTotalValue", i));
                        tmp.SetBinding(AutoScale.UserControls.ccWorkOrderBatch.xScaleRealValue, string.Format("MeasuringScaleRealValue_NO_{0:00}.ScaleRealValue", i));
                        tmp.SetBinding(AutoScale.UserControls.ccWorkOrderBatch.xSetWeightingValue, string.Format("MeasuringScaleRealValue_NO_{0:00}.SetValue", i));
                        tmp.SetBinding(AutoScale.UserControls.ccWorkOrderBatch.xScaleAlarm, string.Format("MeasuringScaleRealValue_NO_{0:00}.ScaleAlarm", i));
                        tmp.SetBinding(AutoScale.UserControls.ccWorkOrderBatch.xBatchAlarm, string.Format("MeasuringScaleRealValue_NO_{0:00}.BatchAlarm", i));

                    }

                    Grid.SetRow(tmp, 0);
                    Grid.SetColumn(tmp, i);
                }
            }
            catch (Exception Ex)
            {
                Common.Log.GetIns().WriteErrorLog(Ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// Overload used by the UpdateWorkOrderBatch event: passes the work order and batch to the
        /// template with the flag true, the same value the WO_Ending button passes, and does
        /// nothing before the template exists.
        /// </summary>
        private void WorkOrderSechdule_Refresh(string WorkOrderNo, int Batch)
        {
            if (ct != null)
            {
                this.ct.UpdateWorkOrderBatch(WorkOrderNo, Batch, true);
            }
        }

        /// <summary>
        /// Reloads the schedule: checks the database flag, reads the work-order list on the calling
        /// thread (the start-up worker, a static event raiser or a template callback), then queues
        /// the list rebuild onto the window's dispatcher because the bound collection must be
        /// changed on the UI thread.
        /// </summary>
        private void WorkOrderSechdule_Refresh()
        {
            try
            {
                if (!Common.Mtd.DatabaseConnectionOK)
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        new WMsgBox("ERROR", "Database connection failure").ShowDialog();
                    }));
                    return;
                }

                B_MainForm bMainForm = new B_MainForm();

                var dt = bMainForm.GetWorkOrderList();

                try
                {
                    // BeginInvoke only queues the rebuild and returns, so the inner try covers
                    // queuing; the rebuild itself runs later on the UI thread.
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // Only the first six rows are shown, numbered 1 to 6. Row colour follows
                        // OrderState: "3" is white, "2" is green (18, 250, 177) and any other
                        // value is orange (230, 146, 4). BatchNum must parse as an integer.
                        this.ocWorkOrderModel.Clear();

                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            if (i < 6)
                            {

                                this.ocWorkOrderModel.Add(new AutoScale.Business.CustomModel.WorkOrderModel()
                                {
                                    SerialNo = i + 1,
                                    WorkOrderNo = dt.Rows[i]["WorkOrderNo"].ToString(),
                                    FormulaNo = dt.Rows[i]["FormulaCode"].ToString(),
                                    Batch = int.Parse(dt.Rows[i]["BatchNum"].ToString()),
                                    ForegroundColor = dt.Rows[i]["OrderState"].ToString() == "3" ? new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White) :
                                        dt.Rows[i]["OrderState"].ToString() == "2" ? new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(18, 250, 177)) :
                                        new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(230, 146, 4))
                                });
                            }
                        }
                        // Pads back to six rows; for example two work orders give two filled rows
                        // followed by four blank ones.
                        while (ocWorkOrderModel.Count < 6)
                        {
                            ocWorkOrderModel.Add(new AutoScale.Business.CustomModel.WorkOrderModel());
                        }


                    }));
                }
                catch (Exception ex1)
                {
                    Log.GetIns().WriteErrorLog(ex1, Log.LogType.WARNING);
                }
            }
            catch (Exception ex) { Log.GetIns().WriteErrorLog(ex, Log.LogType.WARNING); }

        }

        /// <summary>
        /// Called by the template when a batch completes: reports it through BatchCompleteReporter
        /// only when MESExist is set, then records the work order and batch as current in
        /// RealTimeValue. If the report throws, RealTimeValue is left unchanged and the error is
        /// only logged.
        /// </summary>
        private void Machine_WorkOrderBatchChange(string workOrderNo, int Batch)
        {
            try
            {
                if (Common.Mtd.MESExist)
                {
                    new AutoScale.Forms.BatchCompleteReporter().MicroScale_BatchComplete(workOrderNo, Batch);
                }
                RealTimeValue.CurrentWorkOrderNo = workOrderNo;
                RealTimeValue.CurrentBatch = Batch;
            }
            catch (Exception Ex) { Log.GetIns().WriteErrorLog(Ex, Log.LogType.ERROR); }
        }



        /// <summary>
        /// Opens the modal formula chooser; when a formula line is picked, it is copied into a
        /// FormulaDetailModel and written to the template. Closing the chooser without a pick
        /// writes nothing.
        /// </summary>
        private void Machine_FormualToChoose(object obj)
        {
            try
            {
                frm_ManualChooseFormula frmManualChoose = new frm_ManualChooseFormula();
                frmManualChoose.FormulaChoosed += new frm_ManualChooseFormula.PopEventArgs(fm =>
                 {
                     CustomScale.Business.CustomModel.FormulaDetailModel formulaDetailModel = new CustomScale.Business.CustomModel.FormulaDetailModel();
                     formulaDetailModel.ID = fm.ParamID;
                     formulaDetailModel.FormulaNo = fm.FormulaCode;
                     formulaDetailModel.BucketNo = fm.BucketNo;
                     // ConduitNo receives the bucket number unchanged, the same value as BucketNo.
                     formulaDetailModel.ConduitNo = fm.BucketNo;
                     formulaDetailModel.MaterialNo = fm.MaterialNo;
                     formulaDetailModel.SetValue = fm.MaterialWeight;
                     formulaDetailModel.Speed1 = fm.Speed1;
                     formulaDetailModel.Speed2 = fm.Speed2;
                     formulaDetailModel.Speed3 = fm.Speed3;
                     formulaDetailModel.Inch = fm.Inching;
                     formulaDetailModel.Drop = fm.DropDiff;
                     formulaDetailModel.Tolerance = fm.Tolerance;
                     // ConduitSerialNo is the number in the last two characters of BucketNo: a
                     // value ending in "07" gives 7, and an empty or null BucketNo gives 0. A
                     // BucketNo shorter than two characters or ending in non-digits throws, and
                     // the error is logged by the catch below.
                     formulaDetailModel.ConduitSerialNo = int.Parse(string.IsNullOrEmpty(formulaDetailModel.BucketNo) ? "0" : Math.Ceiling(decimal.Parse(formulaDetailModel.BucketNo.Substring(formulaDetailModel.BucketNo.Length - 2))).ToString());

                     if (ct != null)
                     {
                         this.ct.ON_CM_FormulaWrite(formulaDetailModel);
                     }
                 });

                frmManualChoose.ShowDialog();
            }
            catch (Exception Ex) { Log.GetIns().WriteErrorLog(Ex, Log.LogType.ERROR); }
        }

        /// <summary>
        /// Any work-order state change reported by the template triggers a full schedule reload
        /// from the database.
        /// </summary>
        private void Machine_WorkOrderStateChange(object obj)
        {
            WorkOrderSechdule_Refresh();
        }

        private void Machine_MaterialStockChange(object obj)
        {

        }

        /// <summary>
        /// Click on a bucket tile: header tiles have no BucketNO and are ignored, and so are
        /// buckets with no work order shown. Otherwise it opens the parameter editor for that work
        /// order and bucket, and after a finished update the template reloads the work order's
        /// parameters.
        /// </summary>
        private void ccbTitle_ccClick(string BucketNO, string WorkOrderNo, object obj)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(BucketNO))
                    return;

                // Parsed before the work-order check, so a non-numeric bucket number throws and is
                // only logged.
                int tmp_BucketNO = int.Parse(BucketNO);

                if (string.IsNullOrWhiteSpace(WorkOrderNo))
                    return;

                if (ct == null) return;

                frm_ModifyParameter wamp = new frm_ModifyParameter(WorkOrderNo, tmp_BucketNO);

                wamp.FinishUpdate += new frm_ModifyParameter.ParamEventArgs(() =>
                {
                    ct.UpdateWorkOrderParameter(WorkOrderNo);
                });

                wamp.ShowDialog();
            }
            catch (Exception Ex) { Log.GetIns().WriteErrorLog(Ex, Log.LogType.ERROR); }
        }

        /// <summary>
        /// After the first render, outside the designer: registers deleg1 as both the
        /// authority-check and authority-init callback, loads the menu, logs in, then sets two
        /// menus to opposite visibilities from FoolProofing, so exactly one of M007 and M041 is
        /// shown when both exist. Errors here are shown in a message box rather than logged.
        /// </summary>
        private void WindowRendered(object sender, EventArgs e)
        {
            try
            {
                if (!DesignerProperties.GetIsInDesignMode(this))
                {

                    B_Api _b_CustomMethod = new B_Api();
                    _b_CustomMethod.SetFormAuthCheckDelegentEvent(deleg1);
                    _b_CustomMethod.SetFormAuthInitDelegentEvent(deleg1);
                    Menu1.MenuLoad();
                    _b_CustomMethod.Login();


                    var fourProof = _b_CustomMethod.GetMenu("M007");//防呆管理

                    if (fourProof != null)
                    {
                        fourProof.Visibility = Common.Mtd.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
                    }

                    var newFormula = _b_CustomMethod.GetMenu("M041");//新增配方
                    if (newFormula != null)
                    {
                        newFormula.Visibility = Common.Mtd.FoolProofing ? Visibility.Collapsed : Visibility.Visible;
                    }

                }

            }
            catch (Exception _ex) { System.Windows.MessageBox.Show(_ex.ToString()); }
        }

        /// <summary>
        /// 权限代理
        /// </summary>
        private void deleg1(string[] p)
        {
            try
            {
                B_Api WOApi = new B_Api();
                // Stores the logged-in user name as the operator in the shared settings object.
                systemSetting.OperatorID = UserAuthority.Common.Mtd.UserName;

                // Collects the function rights under menu M037 and sets _FuncApi to true if any of
                // Reset, Switch or Finish is present, comparing trimmed names.
                var _Funcs = WOApi.GetAuthByMenuNo("M037");
                //重置
                var _FuncApi = false;
                foreach (var _f1 in _Funcs)
                {
                    if (_f1.AuthNo.Trim() == "Reset")
                    {
                        _FuncApi = true;
                    }
                    if (_f1.AuthNo.Trim() == "Switch")
                    {
                        _FuncApi = true;
                    }
                    if (_f1.AuthNo.Trim() == "Finish")
                    {
                        _FuncApi = true;
                    }
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Forwards menu clicks unchanged to the base window's handler.
        /// </summary>
        private void MenuClickEvent(string pMenuNo = "", List<AuthModel> pListAuth = null)
        {
            base.OnMenuClickEvent(pMenuNo, pListAuth);
        }

        /// <summary>
        /// Language changes are passed on only to the menu, which retranslates itself.
        /// </summary>
        protected override void OnChangeLanguage(string LanguageCode)
        {
            this.Menu1._changeLanguage(LanguageCode);
        }
        protected override void OnMenuAfterMenuClick(string MenuCode)
        {
            Menu1_AfterMenuClick(MenuCode);
        }
        /// <summary>
        /// Routes menu codes to template actions, each only once the template exists; UserLogin
        /// refreshes the function buttons for the new user, and unknown codes are ignored.
        /// </summary>
        private void Menu1_AfterMenuClick(string MenuCode)
        {
            switch (MenuCode)
            {
                case "MaterialAndBucket": if (ct != null) { ct.GetMaterialBucket(); } break;
                case "FactoryParaConf": if (ct != null) { ct.OnShowFactoryConfig(UserAuthority.Common.Mtd.Language); } break;
                case "BucketStock": if (ct != null) { ct.ON_CM_GetMaterialStock(false); } break;
                case "UserLogin": this.FunBtn.SetButtonStatus(); break;
                case "SystemConfig": if (ct != null) { ct.OnShowSystemConfig(UserAuthority.Common.Mtd.Language); } break;
            }

        }

        /// <summary>
        /// Unloading this window ends the whole application, which also stops the background clock
        /// loop.
        /// </summary>
        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            System.Windows.Application.Current.Shutdown();
        }

        /// <summary>
        /// Closing is allowed only while the template is in AUTO or CALUPDATE; in any other state a
        /// message is shown and the close is cancelled. After a Yes confirmation, server
        /// communication (CommType 1) is disconnected before the window goes. With no template the
        /// window closes with no prompt.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (ct != null)
                {
                    if (ct.MState != SystemEnum.RunningState.AUTO &&
                        ct.MState != SystemEnum.RunningState.CALUPDATE)
                    {
                        
                        System.Windows.MessageBox.Show(System.Windows.Application.Current.FindResource("A0050").ToString());
                        e.Cancel = true;
                        return;
                    }
                    MessageBoxResult b = System.Windows.MessageBox.Show(System.Windows.Application.Current.FindResource("A0051").ToString() + "?", System.Windows.Application.Current.FindResource("A0049").ToString(), MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (MessageBoxResult.Yes != b)
                    {
                        e.Cancel = true;
                        return;
                    }

                    if (this.systemSetting != null)
                    {
                        if (this.systemSetting.CommType == 1)
                        {
                            if (ct != null)
                            {
                                this.ct.DisConnectServer();
                            }
                        }
                    }
                }
            }
            catch (Exception Ex) { Log.GetIns().WriteErrorLog(Ex, Log.LogType.ERROR); }
        }
        /// <summary>
        /// system reset
        /// </summary>
        private void FunBtn_ClickReset()
        {
            try
            {

                MessageBoxResult m = System.Windows.MessageBox.Show(System.Windows.Application.Current.FindResource("A0048").ToString() + "?", System.Windows.Application.Current.FindResource("A0049").ToString(), MessageBoxButton.YesNo, MessageBoxImage.Question);

                if (MessageBoxResult.Yes == m)
                {
                    if (ct != null && ct.runningState != SystemEnum.RunningState.DEMARCATE)
                    {
                        if (ct != null)
                        {
                            this.ct.ON_VO_SystemReset();
                        }
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception Ex) { Log.GetIns().WriteErrorLog(Ex, Log.LogType.ERROR); }
        }
        /// <summary>
        /// 自动/手动切换
        /// </summary>
        private void FunBtn_AutoManualMode()
        {
            if (ct != null && ct.runningState != SystemEnum.RunningState.DEMARCATE)
            {
                ct.AutoManualMode();
            }
        }
        /// <summary>
        /// Handles the function buttons by the string value of obj; values other than WO_Switch and
        /// WO_Ending are ignored. Both branches need a current work order and an explicit Yes
        /// before changing anything.
        /// </summary>
        private void FunBtn_FuntionButtonClick(object obj)
        {
            try
            {
                string WorkOrderNo = string.Empty;
                int batch = 0;
                switch (obj.ToString())
                {
                    case "WO_Switch":
                        // Switching is refused when B_MainForm reports that the order queue cannot
                        // be jumped. Otherwise the current work order is passed to the template
                        // with the flag false and marked as jumped in the database.
                        B_MainForm bMainForm = new B_MainForm();
                        if (!bMainForm.CanJumpOrderQueue())
                        {
                            new AutoScale.WMsgBox("ALARM", System.Windows.Application.Current.FindResource("A0044").ToString()).ShowDialog();
                            return;
                        }
                        // Reads the template's current work order directly, so this branch depends
                        // on ct having been created.
                        WorkOrderNo = this.ct.CurrentWorkOrder.WorkOrderNo;
                        batch = this.ct.CurrentWorkOrder.CurrentBatch;
                        if (string.IsNullOrEmpty(WorkOrderNo))
                        {
                            new WMsgBox("ALARM", System.Windows.Application.Current.FindResource("A0045").ToString()).ShowDialog();
                            return;
                        }
                        if (System.Windows.MessageBox.Show(System.Windows.Application.Current.FindResource("A0046").ToString() + "?", "", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                            return;
                        this.ct.UpdateWorkOrderBatch(WorkOrderNo, batch, false);
                        bMainForm.UpdateJumpState(WorkOrderNo);
                        new WMsgBox("Message", System.Windows.Application.Current.FindResource("A0047").ToString()).ShowDialog();
                        break;
                    case "WO_Ending"://结束工单
                        WorkOrderNo = this.ct.CurrentWorkOrder.WorkOrderNo;
                        batch = this.ct.CurrentWorkOrder.CurrentBatch;
                        if (string.IsNullOrEmpty(WorkOrderNo))
                        {
                            new WMsgBox("ALARM", System.Windows.Application.Current.FindResource("A0045").ToString()).ShowDialog();
                            return;
                        }
                        if (System.Windows.MessageBox.Show(System.Windows.Application.Current.FindResource("A0046").ToString() + "?", "", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                            return;


                        // Ending sets the target batch count to the batch already reached, so the
                        // work order is saved as finished at its current batch. The template is
                        // then told with the flag true, and a work-order list refresh is
                        // requested.
                        AutoScale.Model.WorkOrderModel workOrderModel = new AutoScale.Model.WorkOrderModel();
                        workOrderModel.WorkOrderNo = WorkOrderNo;
                        workOrderModel.TargetBatchNum = batch;

                        B_WorkOrder bll = new B_WorkOrder();
                        bll.UpdateWorkOrder(workOrderModel);
                        this.ct.UpdateWorkOrderBatch(WorkOrderNo, batch, true);

                        B_MainForm.RefreshWorkOrderList();

                        new WMsgBox("Message", System.Windows.Application.Current.FindResource("A0047").ToString()).ShowDialog();

                        break;
                }
            }
            catch (Exception Ex) { Log.GetIns().WriteErrorLog(Ex, Log.LogType.ERROR); }
        }
    }
}
