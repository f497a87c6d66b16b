/*
 * Builds the station screen at load time and keeps it current. Bucket tiles, weighing cells and
 * queue cells are generated from the machine type and bound by composed path names to shared
 * real-time objects. Background tasks, the scale controller's events and menu actions refresh
 * those objects through UI dispatchers. Window_Loaded creates the micro scale control, picks one
 * of four manual scale variants from two flags and cross-wires their events, while GetBucketQty
 * colors low-stock tiles and switches the PC alarm. Function buttons, gated by permissions after
 * login, send mode, reset, queue-jump and end-order actions onward, and closing needs an idle
 * controller.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using AutoScale.Business.StationUI;
using System.Threading.Tasks;
using AutoScale.UserControls;
using AutoScale.Business.StationUI.OnLineManual;
using static AutoScale.UserControls.uc;
using System.Data;
using AutoScale.BLL.Forms;
using AutoScale.Business.Common.SystemClass;
using System.Configuration;
using AutoScale.BLL;
using System.Linq;
using AutoScale.Model;
using UserAuthority.BLL;
using UserAuthority.Model;
using System.Collections.Generic;

namespace AutoScale
{
    /// <summary>
    /// AotoManualScale2412.xaml 的交互逻辑
    /// </summary>
    public partial class AotoManualScale2412 : BaseWindow
    {
        /// <summary>
        /// Created in Window_Loaded only when the FoolProofing app setting is "Y" and otherwise
        /// stays null; the F8 command checks for null before opening manual barcode entry.
        /// </summary>
        private ucBarcodeScan_2412 bs;
        /// <summary>
        /// Assigned late in Window_Loaded and used by the function buttons, the low-stock alarm and
        /// Window_Closing. Each of those paths checks for null, because an exception earlier in
        /// loading leaves it unassigned.
        /// </summary>
        private MicroScale_2412PCMS microScalePCMS;
        /// <summary>
        /// Holds one of four variants chosen in Window_Loaded. If MSScaleType is neither 0 nor 1,
        /// no variant is created and this field stays null.
        /// </summary>
        private ManualScalePCMS manualScalePCMS;
        /// <summary>
        /// Data object whose GetBucketsQty result supplies the BucketNo and Qty rows read by
        /// GetBucketQty.
        /// </summary>
        B_MaterialAndBucket bmb = new B_MaterialAndBucket();
        /// <summary>
        /// Looked up once per window instance from the loaded device list by the name
        /// "MMicroScale2412"; FirstOrDefault yields null when no entry has that name.
        /// </summary>
        Business.Common.SystemClass.DeviceService ds = LoadDeviceXml.listDeviceServices.Where(g => g.Name == "MMicroScale2412").FirstOrDefault();
        /// <summary>
        /// Authority API: WindowRendered uses it to register permission callbacks, log in and fetch
        /// menus, and deleg1 uses it to read the granted authorities.
        /// </summary>
        private UserAuthority.BLL.B_Api bu = new UserAuthority.BLL.B_Api();
        /// <summary>
        /// Sets data contexts before any generated child exists. Controls that Window_Loaded later
        /// adds to RealTimeGrid inherit its context, so their relative binding paths such as NO_3
        /// resolve against the shared RealTimeWeighing object.
        /// </summary>
        public AotoManualScale2412()
        {
            InitializeComponent();
            RealTimeGrid.DataContext = RealTimeValue_2412MS.RealTimeWeighing;
            ErrorMsg.DataContext = RealTimeValue_2412MS.MachineAlarm;
            Barcode.DataContext = RealTimeValue_2412MS.RealTimeWeighing;
            GBucketsArea.DataContext = RealTimeValue_2412MS.RealTimeWeighing;
            FunBtn.DataContext = RealTimeValue_2412MS.AutoManualNotify;
            // Gives the manual scale info panel the state object of the static current work order
            // as its data source.
            ManualScaleInfo.DataContext = ManualScalePCMS.CurrentWorkOrder.CurrentState;
        }

        /// <summary>
        /// Runs the whole screen setup inside one try block. An exception at any step shows its
        /// message, logs it and skips every later step, so the order matters: grids are sized
        /// first, then filled, then background work, events and the scale controllers are wired.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {

                // Adds one column to each of the four grids per pass until Buckets1 has
                // MachineType / 2 columns. With MachineType 24 it stops at 12; with 23, integer
                // division also gives 11. Only Buckets1 is checked, so the other grids grow by the
                // same number of passes whatever they started with.
                while (Buckets1.ColumnDefinitions.Count < Common.Mtd.MachineType / 2)
                {
                    ColumnDefinition cul = new ColumnDefinition();
                    cul.Width = new GridLength(1, GridUnitType.Star);
                    Buckets1.ColumnDefinitions.Add(cul);


                    cul = new ColumnDefinition();
                    cul.Width = new GridLength(1, GridUnitType.Star);
                    Buckets2.ColumnDefinitions.Add(cul);


                    cul = new ColumnDefinition();
                    cul.Width = new GridLength(1, GridUnitType.Star);
                    RealTimeGrid.ColumnDefinitions.Add(cul);


                    cul = new ColumnDefinition();
                    cul.Width = new GridLength(1, GridUnitType.Star);
                    QueueGrid.ColumnDefinitions.Add(cul);
                }


                // The top row takes odd bucket numbers: column i shows bucket 2i+1, so column 0 is
                // bucket 1 and column 11 is bucket 23.
                for (int i = 0; i < Buckets1.ColumnDefinitions.Count; i++)
                {
                    var rt = new ucBucket2();
                    int v = (i + 1) * 2 - 1;
                    rt.Bucket_No = v.ToString();
                    // Style 2 goes to the odd bucket whose successor equals MachineType. With
                    // MachineType 24, bucket 23 gets style 2 and the other top tiles get style 7.
                    rt.TbStyle = (UserControlStyles)(v + 1 == Common.Mtd.MachineType ? 2 : 7);
                    // Binding paths are composed from the bucket number, so bucket 5 binds
                    // BucketLocking_NO5, NO_Metering_5 and NO_BucketQty_5. A path with no matching
                    // property leaves that value unset and raises no exception.
                    rt.SetBinding(ucBucket2.xBucketLockStatus, new Binding(string.Format("BucketLocking_NO{0}", v)));
                    rt.SetBinding(ucBucket2.xMeteringValue, new Binding(string.Format("NO_Metering_{0}", v)));
                    rt.SetBinding(ucBucket2.xBucketQtyValue, new Binding(string.Format("NO_BucketQty_{0}", v)));
                    // Every tile shares one double-click handler, which receives the bucket
                    // number.
                    rt.BucketDoubleClick += ub_BucketDoubleClick;
                    Buckets1.Children.Add(rt);
                    Grid.SetColumn(rt, i);
                }
                // The bottom row takes even numbers: column i shows bucket 2i+2, and only the tile
                // equal to MachineType gets style 1; the others get style 8.
                for (int i = 0; i < Buckets2.ColumnDefinitions.Count; i++)
                {
                    var rt = new ucBucket2();
                    int v = (i + 1) * 2;
                    rt.Bucket_No = v.ToString();
                    rt.TbStyle = (UserControlStyles)(v == Common.Mtd.MachineType ? 1 : 8);
                    rt.SetBinding(ucBucket2.xBucketLockStatus, new Binding(string.Format("BucketLocking_NO{0}", v)));
                    rt.SetBinding(ucBucket2.xMeteringValue, new Binding(string.Format("NO_Metering_{0}", v)));
                    rt.SetBinding(ucBucket2.xBucketQtyValue, new Binding(string.Format("NO_BucketQty_{0}", v)));
                    rt.BucketDoubleClick += ub_BucketDoubleClick;
                    Buckets2.Children.Add(rt);
                    Grid.SetColumn(rt, i);
                }
                // Header corner styles are fixed and do not depend on the machine type.
                BucketHead1.TbStyle = UserControlStyles.LeftUpCorner;
                BucketHead2.TbStyle = UserControlStyles.LeftDownCorner;

                // One weighing cell per column, numbered from 1; the last column gets style 6 and
                // all others style 0. Cell 3 binds NO_3, NO_SetWeight_3 and Alarm_NO_3.
                for (int i = 0; i < RealTimeGrid.ColumnDefinitions.Count; i++)
                {
                    var rt = new ucRealTimeWeighing();
                    int v = (i + 1);
                    rt.TbStyle = (UserControlStyles)(v == RealTimeGrid.ColumnDefinitions.Count ? 6 : 0);
                    rt.SetBinding(ucRealTimeWeighing.xRealTimeValue, new Binding(string.Format("NO_{0}", v)));
                    rt.SetBinding(ucRealTimeWeighing.xTargetValue, new Binding(string.Format("NO_SetWeight_{0}", v)));
                    rt.SetBinding(ucRealTimeWeighing.xAlarmValue, new Binding(string.Format("Alarm_NO_{0}", v)));
                    RealTimeGrid.Children.Add(rt);
                    Grid.SetColumn(rt, i);
                }

                // Queue cells are created blank here and filled later by MicroScale_QueueChange,
                // which addresses them by child index.
                for (int i = 0; i < QueueGrid.ColumnDefinitions.Count; i++)
                {
                    var rt = new ucWorkingOrder();
                    int v = (i + 1);
                    rt.TbStyle = (UserControlStyles)(v == QueueGrid.ColumnDefinitions.Count ? 6 : 0);
                    QueueGrid.Children.Add(rt);
                    Grid.SetColumn(rt, i);
                }
                ErrorMsg.FontColor = CellFontColor.Red;



                // Shows the configured machine ID prefixed with "#".
                LineNo.Text = "#" + Common.Mtd.MachineID.ToString();

                // The clock task loops with no exit condition, writing the date and time on the UI
                // thread once per second. Dispatcher.Invoke blocks the task until the UI thread
                // has run the update, so the one-second sleep starts after each write.
                var task = new Task(() =>
                {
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

                // Subscribes to a static data-layer event, so any raise of RefreshWorkOrder
                // re-reads this window's schedule on whichever thread raised it.
                AutoScale.BLL.B_MainForm.RefreshWorkOrder += new AutoScale.BLL.B_MainForm.ParamEventArgs(() => { WorkOrderSechdule_Refresh(); });


                // The initial schedule and bucket info load runs off the UI thread, and both
                // methods push their UI writes through dispatchers. When the database is flagged
                // as down, only the error box is shown and neither load is attempted.
                var getbucketinfotask = new Task(() =>
                {
                    if (!Common.Mtd.DatabaseConnectionOK)
                    {
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            new WMsgBox("ERROR", "Database connection failure").ShowDialog();
                        }));
                    }
                    else
                    {
                        WorkOrderSechdule_Refresh();
                        BindBucketsInfo();
                    }
                });
                getbucketinfotask.Start();

                // Starts the stock query at once on its own BackgroundWorker, so it may finish
                // before or after the schedule and bucket info task.
                GetBucketQty();

                // The setting is read with ToString on the indexer result, so a missing
                // FoolProofing key throws. The outer catch then takes over and all remaining
                // setup, including the scale controllers, is skipped.
                if (ConfigurationManager.AppSettings["FoolProofing"].ToString() == "Y")
                {
                    // The barcode control is added collapsed and re-queries bucket stock after
                    // each AfterFeedinTanks event; lock indicators on every tile are shown only in
                    // this mode.
                    bs = new UserControls.ucBarcodeScan_2412();
                    bs.AfterFeedinTanks += () => { GetBucketQty(); };
                    PLCStateGrid.Children.Add(bs);
                    bs.Visibility = System.Windows.Visibility.Collapsed;

                    for (int i = 0; i < Buckets1.Children.Count; i++)
                    {
                        ((ucBucket2)Buckets1.Children[i]).ShowBucketLock = true;
                    }
                    for (int i = 0; i < Buckets2.Children.Count; i++)
                    {
                        ((ucBucket2)Buckets2.Children[i]).ShowBucketLock = true;
                    }
                }

                // The controller's manualRefresh event re-queries stock, and its static
                // QueueChange event drives the queue, batch and stock refresh in
                // MicroScale_QueueChange.
                microScalePCMS = new MicroScale_2412PCMS();
                microScalePCMS.Margin = new Thickness(10);
                microScalePCMS.manualRefresh += new MicroScale_2412PCMS.ManualRefresh(ms_manualRefresh);
                MicroScale_2412PCMS.QueueChange += new MicroScale_2412PCMS.QueueChangeEventArgs(MicroScale_QueueChange);

                // Chooses the manual scale type from two flags. MSBucket picks the bucket or plain
                // family, and MSScaleType 0 or 1 picks the Little or Big variant. For example,
                // MSBucket false with MSScaleType 1 gives ManualScalePCMS_Big. Any other
                // MSScaleType leaves the field null, so the hookup below throws into the outer
                // catch.
                if (!Common.Mtd.MSBucket && Common.Mtd.MSScaleType == 0)
                    manualScalePCMS = new ManualScalePCMS_Little("MMicroScale2412");
                else if (!Common.Mtd.MSBucket && Common.Mtd.MSScaleType == 1)
                    manualScalePCMS = new ManualScalePCMS_Big("MMicroScale2412");
                else if (Common.Mtd.MSBucket && Common.Mtd.MSScaleType == 0)
                    manualScalePCMS = new ManualScalePCMSBucket_Little("MMicroScale2412");
                else if (Common.Mtd.MSBucket && Common.Mtd.MSScaleType == 1)
                    manualScalePCMS = new ManualScalePCMSBucket_Big("MMicroScale2412");

                // Cross-wires the two controllers. The micro scale control asks the manual scale
                // object for work order detail and to start metering, and the manual scale object
                // reports batch completion back. This must follow the selection above because it
                // dereferences manualScalePCMS.
                microScalePCMS.msGetWorkOrderDetail += manualScalePCMS.GetWorkOrderDetail;
                microScalePCMS.MSStartWeighing += manualScalePCMS.MeteringStart;
                manualScalePCMS.BatchComppleteEvent += microScalePCMS.MSScaleBatchComplete;

                // With MES present, each batch completion is passed to a new reporter instance,
                // and a second endless task re-reads the schedule every 15 seconds.
                if (Common.Mtd.MESExist)
                {
                    MicroScale_2412PCMS.BatchComplete += (string WorkOrderNo, int Batch) =>
                    {
                        new AutoScale.Forms.BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch);
                    };

                    var task1 = new Task(() =>
                    {
                        while (true)
                        {
                            System.Threading.Thread.Sleep(15 * 1000);
                            WorkOrderSechdule_Refresh();
                        }
                    });
                    task1.Start();
                }
                // The controller is added to the panel only after all of its wiring, so it appears
                // only if nothing above threw.
                PLCStateGrid.Children.Add(microScalePCMS);

                // A separate try keeps a failure in the Modbus hookup from aborting the rest of
                // loading; it shows the message but does not log it.
                try
                {
                    if (Common.Mtd.UseModbusInterface)
                    {
                        AutoScale.Business.ModbusServer.CustomFunCodeRefreshWOEvent += WorkOrderSechdule_Refresh;
                    }
                }
                catch (Exception err)
                {
                    MessageBox.Show(err.Message);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.FORM);
            }
        }

        /// <summary>
        /// Opens the parameter editor for the work order now on the double-clicked bucket; a null
        /// or whitespace order number opens nothing. When the editor raises FinishUpdate, that
        /// order's parameters are reloaded into the shared real-time state. ShowDialog blocks until
        /// the editor closes.
        /// </summary>
        private void ub_BucketDoubleClick(int BucketNo)
        {
            try
            {
                string Wo = RealTimeValue_2412MS.GetWorkOrderNo(BucketNo);
                if (string.IsNullOrWhiteSpace(Wo))
                    return;
                Forms.frm_ModifyParameter fmp = new Forms.frm_ModifyParameter(Wo, BucketNo);
                fmp.FinishUpdate += () => { RealTimeValue_2412MS.UpdateWorkOrderParameter(Wo); };
                fmp.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.FORM);
            }
        }
        /// <summary>
        /// Ignores its argument and re-queries bucket stock. Only errors thrown while starting the
        /// query reach this catch, since the query logs its own errors.
        /// </summary>
        void ms_manualRefresh(object obj)
        {
            try
            {
                GetBucketQty();
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.FORM);
            }
        }

        /// <summary>
        /// Runs three UI updates in order, each synchronously on its grid's dispatcher and each
        /// with its own try, so one failing grid does not stop the others. It then re-queries stock
        /// and asks the data layer to refresh the work order list, and the raiser of QueueChange
        /// waits for every Invoke.
        /// </summary>
        private void MicroScale_QueueChange()
        {
            QueueGrid.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    for (int i = 0; i < QueueGrid.Children.Count; i++)
                    {
                        // The queue is shown in reverse, so the newest model is in cell 0. With 3
                        // models, cells 0..2 show models 2..0. Cells whose j is negative are
                        // blanked.
                        int j = MicroScale_2412PCMS.qScaleSchedulingModels.Count - 1 - i;
                        if (j >= 0)
                        {
                            ucWorkingOrder uco = (ucWorkingOrder)QueueGrid.Children[i];
                            uco.R0Text = MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(j).WorkOrderNo;
                            uco.R1Text = MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(j).CurrentBatch.ToString();

                            // The batch number turns red if any alarm of type 2 or 3 is present. A
                            // null alarm list or no such alarm gives the green color.
                            if (MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(j).listAlarmInformationModels != null)
                            {
                                if (MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(j).listAlarmInformationModels
                                    .Where(at => at.AlarmType == 2 || at.AlarmType == 3).Count() > 0)
                                {
                                    uco.R1Foreground = System.Windows.Media.Colors.Red;
                                }
                                else
                                {
                                    uco.R1Foreground = System.Windows.Media.Color.FromRgb(18, 250, 177);
                                }
                            }
                            else
                            {
                                uco.R1Foreground = System.Windows.Media.Color.FromRgb(18, 250, 177);
                            }

                            // Setpoint and weighed totals appear only for an order that is
                            // weighing. Cell i sums formula lines with ChannelNo_Sort at most
                            // 2i+2, so cell 0 covers channels up to 2 and cell 2 up to 6: a
                            // running total that grows by two channels per cell.
                            if (MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(j).isWeighing)
                            {

                                // SetValue is scaled by 1000 before summing; lines with SetValue
                                // 0.5 and 1.25 in range give 500 + 1250 = 1750. Both the ToString
                                // and Double.Parse steps use the current culture. A null formula
                                // list shows "0".
                                uco.R2Text = MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(j).listFormulaModels == null ? "0" : MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(j).listFormulaModels
                                    .Where(cs => cs.ChannelNo_Sort <= 2 * i + 2)
                                    .Sum(st => Double.Parse((st.SetValue * 1000).ToString())).ToString();

                                // The weighed total is summed as decimal without scaling, so
                                // unlike R2Text it is not multiplied by 1000.
                                uco.R3Text =
                                     MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(j).listFormulaModels != null
                                     ?
                                    MicroScale_2412PCMS.qScaleSchedulingModels.ElementAt(j).listFormulaModels
                                    .Where(cs => cs.ChannelNo_Sort <= 2 * i + 2)
                                    .Sum(wt => (decimal)wt.WeighingValue).ToString()
                                    : "0";
                            }
                            else
                            {
                                uco.R2Text = "0";
                                uco.R3Text = "0";
                            }

                            // Called once after all four texts and the color are set.
                            uco.bindData();
                        }
                        else
                        {
                            // Cells past the queue length are cleared, so entries from an earlier,
                            // longer queue do not stay on screen.
                            ucWorkingOrder uco = (ucWorkingOrder)QueueGrid.Children[i];
                            uco.R0Text = string.Empty;
                            uco.R1Text = string.Empty;
                            uco.R2Text = string.Empty;
                            uco.R3Text = string.Empty;
                            uco.bindData();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.FORM);
                }
            }));

            // Every cell is cleared first and cell i then takes entry i of listWorkOrderNotifys.
            // Cells past the end of the list stay blank.
            WorkOrderScaleGrid.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    for (int i = 0; i < WorkOrderScaleGrid.Children.Count; i++)
                    {
                        ucWorkOrderBatch uco = (ucWorkOrderBatch)WorkOrderScaleGrid.Children[i];
                        uco.WorkOrderNo = "";
                        uco.Batch = "";
                        if (RealTimeValue_2412MS.listWorkOrderNotifys.Count > i)
                        {
                            uco.WorkOrderNo = RealTimeValue_2412MS.listWorkOrderNotifys[i].WorkOrderNo;
                            uco.Batch = RealTimeValue_2412MS.listWorkOrderNotifys[i].Batch.ToString();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.FORM);
                }
            }));

            // Same fill from listMSWorkOrderNotifys: with two entries and four cells, cells 2 and
            // 3 stay blank.
            MSWorkOrderScaleGrid.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    for (int i = 0; i < MSWorkOrderScaleGrid.Children.Count; i++)
                    {
                        ucWorkOrderBatch uco = (ucWorkOrderBatch)MSWorkOrderScaleGrid.Children[i];
                        uco.WorkOrderNo = "";
                        uco.Batch = "";
                        if (RealTimeValue_2412MS.listMSWorkOrderNotifys.Count > i)
                        {
                            uco.WorkOrderNo = RealTimeValue_2412MS.listMSWorkOrderNotifys[i].WorkOrderNo;
                            uco.Batch = RealTimeValue_2412MS.listMSWorkOrderNotifys[i].Batch.ToString();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.FORM);
                }
            }));

            // Runs on the raising thread after all three dispatcher updates have completed.
            try
            {
                GetBucketQty();
                BLL.B_MainForm.RefreshWorkOrderList();
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.FORM);
            }

        }

        /// <summary>
        /// Reads bucket assignments on the calling thread, then sets each tile's part number and
        /// image on the UI thread. Tiles are matched by a BucketNo equal to the bare tile number,
        /// such as '7'. Tiles with no matching row keep their previous values.
        /// </summary>
        private void BindBucketsInfo()
        {
            try
            {
                if (!Common.Mtd.DatabaseConnectionOK)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        new WMsgBox("ERROR", "Database connection failure").ShowDialog();
                    }));
                    return;
                }

                B_MainForm bll = new B_MainForm();
                DataTable dt = bll.GetBucketsInfo();
                DataView dv = new DataView(dt);

                GBucketsArea.Dispatcher.Invoke(new Action(() =>
                {
                    int i = 0;
                    ucBucket2 ubt;
                    for (; i < Buckets1.Children.Count; i++)
                    {
                        ubt = (ucBucket2)Buckets1.Children[i];
                        // RowFilter is reassigned for each tile, and only the first matching row
                        // is used if a BucketNo repeats.
                        dv.RowFilter = "BucketNo='" + ubt.Bucket_No + "'";
                        if (dv.Count > 0)
                        {
                            ubt.Bucket_PN = dv[0]["PartNo"].ToString();
                            ubt.Bucket_Img = dv[0]["IOValue"].ToString();
                            ubt.BindData();
                        }
                    }
                    for (i = 0; i < Buckets2.Children.Count; i++)
                    {
                        ubt = (ucBucket2)Buckets2.Children[i];
                        dv.RowFilter = "BucketNo='" + ubt.Bucket_No + "'";
                        if (dv.Count > 0)
                        {
                            ubt.Bucket_PN = dv[0]["PartNo"].ToString();
                            ubt.Bucket_Img = dv[0]["IOValue"].ToString();
                            ubt.BindData();
                        }
                    }
                }));
            }
            catch (Exception ex)
            {
                // Unlike the other refresh methods, errors here show a message box as well as
                // being logged.
                MessageBox.Show(ex.Message);
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.EXCEPTION);
            }
        }

        /// <summary>
        /// Called from the load task, the data-layer event, the 15-second MES loop, the Modbus
        /// event and the queue-jump and end actions, so it runs on both background and UI threads.
        /// The database read happens on the caller's thread, and only the cell writes go through
        /// GWoSchedule's dispatcher. Errors are only logged.
        /// </summary>
        private void WorkOrderSechdule_Refresh()
        {
            try
            {
                if (!Common.Mtd.DatabaseConnectionOK)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        new WMsgBox("ERROR", "Database connection failure").ShowDialog();
                    }));
                    return;
                }

                B_MainForm bll = new B_MainForm();
                DataTable dt = bll.GetWorkOrderList();
                // At most four orders are shown: seven rows give k = 4 and two rows give k = 2.
                // Cells are indexed directly, so GWoSchedule must hold at least k children.
                int k = dt.Rows.Count > 4 ? 4 : dt.Rows.Count;

                GWoSchedule.Dispatcher.Invoke(new Action(() =>
                {
                    // Every cell is cleared first, so cells past k go blank when the list shrinks.
                    for (int i = 0; i < GWoSchedule.Children.Count; i++)
                    {
                        ucWoSchedule uco = (ucWoSchedule)GWoSchedule.Children[i];
                        uco.C0Text = string.Empty;
                        uco.C1Text = string.Empty;
                        uco.C2Text = string.Empty;
                        uco.C3Text = string.Empty;
                        uco.BindData();
                    }

                    int fl = 0;
                    for (int i = 0; i < k; i++)
                    {
                        ucWoSchedule uco = (ucWoSchedule)GWoSchedule.Children[i];
                        uco.C0Text = (i + 1).ToString();
                        uco.C1Text = dt.Rows[i]["WorkOrderNo"].ToString();
                        uco.C2Text = dt.Rows[i]["BatchNum"].ToString();
                        uco.C3Text = dt.Rows[i]["FormulaCode"].ToString();
                        // Pads the order number and formula code to the same width. 'WO123' and
                        // 'F1' both become five characters wide, with 'F1' getting three trailing
                        // spaces.
                        fl = uco.C1Text.Length > uco.C3Text.Length ? uco.C1Text.Length : uco.C3Text.Length;
                        uco.C1Text = uco.C1Text.PadRight(fl, ' ');
                        uco.C3Text = uco.C3Text.PadRight(fl, ' ');

                        // OrderState 3, 2 and 1 map to the finished, running and waiting colors.
                        // Any other state keeps whatever color the cell already had, because the
                        // clearing pass does not reset TbColor.
                        switch (dt.Rows[i]["OrderState"].ToString())
                        {
                            case "3":
                                uco.TbColor = WoScheduleColor.Finished;
                                break;
                            case "2":
                                uco.TbColor = WoScheduleColor.Running;
                                break;
                            case "1":
                                uco.TbColor = WoScheduleColor.Waiting;
                                break;
                        }
                        uco.BindData();
                    }
                }));
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.EXCEPTION);
            }
        }

        /// <summary>
        /// Refreshes the parts of the screen a menu action affects. Material and bucket changes
        /// reload both bucket info and stock, factory parameters reload only the info, stock
        /// changes only the quantities, and a login resets the function buttons. Unknown codes do
        /// nothing. Wrapped in GBucketsArea's dispatcher, BindBucketsInfo's database read runs on
        /// the UI thread here.
        /// </summary>
        private void Menu1_AfterMenuClick(string MenuCode)
        {
            switch (MenuCode)
            {
                case "MaterialAndBucket":
                    GBucketsArea.Dispatcher.Invoke(new Action(() =>
                    {
                        BindBucketsInfo();
                        GetBucketQty();
                    }));
                    break;
                case "FactoryParaConf":
                    GBucketsArea.Dispatcher.Invoke(new Action(() =>
                    {
                        BindBucketsInfo();
                    }));
                    break;
                case "BucketStock":
                    GetBucketQty();
                    break;
                case "UserLogin":
                    FunBtn.SetButtonStatus();
                    break;             
            }
        }

        /// <summary>
        /// Re-applies resources to the four static header controls after a language change;
        /// generated tiles and cells are not touched.
        /// </summary>
        private void Menu1_ChangeLang(string MenuCode)
        {
            BucketHead1.BindResource();
            BucketHead2.BindResource();
            RealTimeWeighingHead.BindResource();
            WorkingOrderHead.BindResource();
        }

        /// <summary>
        /// Each call starts a new BackgroundWorker, and nothing stops a second call from
        /// overlapping the first. The database read runs on a pool thread and tile colors are set
        /// on the UI thread. The formatted quantities are written to the shared RealTimeWeighing
        /// object from the worker thread.
        /// </summary>
        private void GetBucketQty()
        {
            var bg = new System.ComponentModel.BackgroundWorker();
            bg.DoWork += (send, args) =>
            {
                try
                {
                    DataSet ds = bmb.GetBucketsQty();
                    // A null DataSet or one with no tables leaves every tile color and quantity
                    // unchanged.
                    if (ds != null)
                    {
                        if (ds.Tables.Count > 0)
                        {
                            // Low-stock coloring and the PC alarm are handled only when a positive
                            // threshold is configured. With 0 or less, only the quantities below
                            // are updated.
                            if (Common.Mtd.BucketLowGaugeValue > 0)
                            {
                                GBucketsArea.Dispatcher.Invoke(new Action(() =>
                                {
                                    bool fg = false;
                                    int i = 0;
                                    ucBucket2 ubt;
                                    DataView dv = new DataView(ds.Tables[0]);
                                    for (i = 0; i < Buckets1.Children.Count; i++)
                                    {
                                        ubt = (ucBucket2)Buckets1.Children[i];
                                        // Rows are matched by a zero-padded label: tile '7' looks
                                        // for 'NO.07' and tile '12' for 'NO.12'.
                                        dv.RowFilter = "BucketNo='NO." + ubt.Bucket_No.PadLeft(2, '0') + "'";
                                        if (dv.Count > 0)
                                        {
                                            // A quantity at or below the threshold turns the tile
                                            // red and flags low stock: with threshold 50, Qty 50
                                            // is red and 50.1 is default. A non-numeric Qty throws
                                            // out of the dispatcher action into the worker's
                                            // catch, and the remaining tiles keep their old
                                            // colors.
                                            if (decimal.Parse(dv[0]["Qty"].ToString()) <= Common.Mtd.BucketLowGaugeValue)
                                            {
                                                ubt.BucketStatusColor = BucketsColor.Red;
                                                fg = true;
                                            }
                                            else
                                                ubt.BucketStatusColor = BucketsColor.Default;
                                        }
                                        else
                                        {
                                            // A bucket missing from the stock table is treated as
                                            // low and shown red.
                                            ubt.BucketStatusColor = BucketsColor.Red;
                                            fg = true;
                                        }
                                    }
                                    for (i = 0; i < Buckets2.Children.Count; i++)
                                    {
                                        ubt = (ucBucket2)Buckets2.Children[i];
                                        dv.RowFilter = "BucketNo='NO." + ubt.Bucket_No.PadLeft(2, '0') + "'";
                                        if (dv.Count > 0)
                                        {
                                            if (decimal.Parse(dv[0]["Qty"].ToString()) <= Common.Mtd.BucketLowGaugeValue)
                                            {
                                                ubt.BucketStatusColor = BucketsColor.Red;
                                                fg = true;
                                            }
                                            else
                                                ubt.BucketStatusColor = BucketsColor.Default;
                                        }
                                        else
                                        {
                                            ubt.BucketStatusColor = BucketsColor.Red;
                                            fg = true;
                                        }
                                    }
                                    // The alarm is switched on only when some tile is low and the
                                    // alarm is off, and switched off only when no tile is low and
                                    // it is on. Repeated calls with unchanged stock therefore send
                                    // nothing. The switch runs on another BackgroundWorker so the
                                    // UI thread does not wait on the controller.
                                    if (fg)
                                    {
                                        if (!RealTimeValue_2412MS.MachineAlarm.PCAlarm)
                                        {
                                            if (microScalePCMS != null)
                                            {
                                                var bg1 = new System.ComponentModel.BackgroundWorker();
                                                bg1.DoWork += (send1, args1) =>
                                                {
                                                    microScalePCMS.PCAlarmON();
                                                };
                                                bg1.RunWorkerAsync();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (RealTimeValue_2412MS.MachineAlarm.PCAlarm)
                                        {
                                            if (microScalePCMS != null)
                                            {
                                                var bg1 = new System.ComponentModel.BackgroundWorker();
                                                bg1.DoWork += (send1, args1) =>
                                                {
                                                    microScalePCMS.PCAlarmOFF();
                                                };
                                                bg1.RunWorkerAsync();
                                            }
                                        }
                                    }

                                }));
                            }
                        }

                        // Quantities are formatted with no decimals and with group separators; in
                        // an en-US culture 1234.6 becomes '1,235'. Labels outside NO.01 to NO.24
                        // are skipped. This runs even when the threshold block above was skipped.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            switch (dr["BucketNo"].ToString())
                            {
                                case "NO.01": RealTimeValue_2412MS.RealTimeWeighing.NO_BucketQty_1 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString())); break;
                                case "NO.02": RealTimeValue_2412MS.RealTimeWeighing.NO_BucketQty_2 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString())); break;
                                case "NO.03": RealTimeValue_2412MS.RealTimeWeighing.NO_BucketQty_3 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString())); break;
                                case "NO.04": RealTimeValue_2412MS.RealTimeWeighing.NO_BucketQty_4 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString())); break;
                                case "NO.05": RealTimeValue_2412MS.RealTimeWeighing.NO_BucketQty_5 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString())); break;
                                case "NO.06": RealTimeValue_2412MS.RealTimeWeighing.NO_BucketQty_6 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString())); break;
                                case "NO.07": RealTimeValue_2412MS.RealTimeWeighing.NO_BucketQty_7 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString())); break;
                                case "NO.08": RealTimeValue_2412MS.RealTimeWeighing.NO_BucketQty_8 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString())); break;
                                case "NO.09": RealTimeValue_2412MS.RealTimeWeighing.NO_BucketQty_9 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString())); break;
                                case "NO.10": RealTimeValue_2412MS.RealTimeWeighing.NO_BucketQty_10 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString())); break;
                                case "NO.11": RealTimeValue_2412MS.RealTimeWeighing.NO_BucketQty_11 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString())); break;
                                case "NO.12": RealTimeValue_2412MS.RealTimeWeighing.NO_BucketQty_12 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString())); break;
                                case "NO.13": RealTimeValue_2412MS.RealTimeWeighing.NO_BucketQty_13 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString())); break;
                                case "NO.14": RealTimeValue_2412MS.RealTimeWeighing.NO_BucketQty_14 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString())); break;
                                case "NO.15": RealTimeValue_2412MS.RealTimeWeighing.NO_BucketQty_15 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString())); break;
                                case "NO.16": RealTimeValue_2412MS.RealTimeWeighing.NO_BucketQty_16 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString())); break;
                                case "NO.17": RealTimeValue_2412MS.RealTimeWeighing.NO_BucketQty_17 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString())); break;
                                case "NO.18": RealTimeValue_2412MS.RealTimeWeighing.NO_BucketQty_18 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString())); break;
                                case "NO.19": RealTimeValue_2412MS.RealTimeWeighing.NO_BucketQty_19 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString())); break;
                                case "NO.20": RealTimeValue_2412MS.RealTimeWeighing.NO_BucketQty_20 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString())); break;
                                case "NO.21": RealTimeValue_2412MS.RealTimeWeighing.NO_BucketQty_21 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString())); break;
                                case "NO.22": RealTimeValue_2412MS.RealTimeWeighing.NO_BucketQty_22 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString())); break;
                                case "NO.23": RealTimeValue_2412MS.RealTimeWeighing.NO_BucketQty_23 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString())); break;
                                case "NO.24": RealTimeValue_2412MS.RealTimeWeighing.NO_BucketQty_24 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString())); break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.FORM);
                }
            };
            bg.RunWorkerAsync();
        }

        /// <summary>
        /// Dispatches on the button's enum value; exceptions from any branch are shown and logged.
        /// </summary>
        private void FunBtn_FuntionButtonClick(object obj)
        {
            try
            {
                switch ((ucFuncButton2.FunctionType)obj)
                {
                    // Asks the controller to change mode; without a controller the click does
                    // nothing.
                    case ucFuncButton2.FunctionType.AM:
                        if (microScalePCMS != null)
                        {
                            microScalePCMS.AutoManualMode();
                        }
                        break;
                    // Reset needs a Yes confirmation; choosing No returns, which has the same
                    // effect as the break.
                    case ucFuncButton2.FunctionType.RESET:
                        if (MessageBox.Show(Application.Current.FindResource("A0048").ToString() + "?", Application.Current.FindResource("A0049").ToString(), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            if (microScalePCMS != null)
                            {
                                microScalePCMS.PCRest();
                            }
                        }
                        else
                            return;
                        break;
                    // A queue jump needs permission from CanJumpOrderQueue, a current order and a
                    // Yes confirmation. It then updates that order's batch with false as the third
                    // argument and marks its jump state in the database, in that order, before
                    // refreshing the schedule.
                    case ucFuncButton2.FunctionType.SWITCH:

                        B_MainForm bll = new B_MainForm();
                        if (!bll.CanJumpOrderQueue())
                        {
                            new WMsgBox("ALARM", Application.Current.FindResource("A0044").ToString()).ShowDialog();
                            return;
                        }

                        string workOrderNo = RealTimeValue_2412MS.CurrentWorkOrderNo;
                        int batch = RealTimeValue_2412MS.CurrentBatch;

                        if (string.IsNullOrEmpty(workOrderNo))
                        {
                            new WMsgBox("ALARM", Application.Current.FindResource("A0045").ToString()).ShowDialog();
                            return;
                        }

                        if (MessageBox.Show(Application.Current.FindResource("A0046").ToString() + "?", "", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                            return;

                        RealTimeValue_2412MS.UpdateWorkOrderBatch(workOrderNo, batch, false);
                        bll.UpdateJumpState(workOrderNo);

                        WorkOrderSechdule_Refresh();
                        new WMsgBox("Message", Application.Current.FindResource("A0047").ToString()).ShowDialog();
                        break;
                    // Ending an order sets its target batch count to the current batch, so an
                    // order at batch 3 gets TargetBatchNum 3. The shared batch state is then
                    // updated with true and the schedule is refreshed.
                    case ucFuncButton2.FunctionType.END:
                        string workOrderNo1 = RealTimeValue_2412MS.CurrentWorkOrderNo;
                        int batch1 = RealTimeValue_2412MS.CurrentBatch;

                        if (string.IsNullOrEmpty(workOrderNo1))
                        {
                            new WMsgBox("ALARM", Application.Current.FindResource("A0045").ToString()).ShowDialog();
                            return;
                        }

                        if (MessageBox.Show(Application.Current.FindResource("A0046").ToString() + "?", "", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                            return;

                        WorkOrderModel wom = new WorkOrderModel();
                        wom.WorkOrderNo = workOrderNo1;
                        wom.TargetBatchNum = batch1;
                        B_WorkOrder bllom = new B_WorkOrder();
                        bllom.UpdateWorkOrder(wom);


                        RealTimeValue_2412MS.UpdateWorkOrderBatch(workOrderNo1, batch1, true);
                        WorkOrderSechdule_Refresh();
                        new WMsgBox("Message", Application.Current.FindResource("A0047").ToString()).ShowDialog();
                        break;
                }


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.FORM);
            }
        }

        /// <summary>
        /// Closing is refused while the controller is in any state other than IDLE. When it is
        /// idle, the user must confirm, and only then does the controller's unload routine run.
        /// Without a controller, the window closes with no prompt.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (microScalePCMS != null)
            {
                if (microScalePCMS.MState != StateMachine.IDLE)
                {
                    MessageBox.Show(Application.Current.FindResource("A0050").ToString());
                    e.Cancel = true;
                }
                else
                {
                    var result = MessageBox.Show(Application.Current.FindResource("A0051").ToString() + "?", Application.Current.FindResource("A0049").ToString(), MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (result != MessageBoxResult.Yes)
                    {
                        e.Cancel = true;
                        return;
                    }
                    microScalePCMS.UserControlUnloaded();
                }
            }
            else
            {

            }
        }

        /// <summary>
        /// Unloading this window shuts down the whole application.
        /// </summary>
        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        /// <summary>
        /// The base window's language and menu hooks are forwarded to the menu control and its
        /// click handler.
        /// </summary>
        protected override void OnChangeLanguage(string LanguageCode)
        {
            Menu1._changeLanguage(LanguageCode);
        }
        protected override void OnMenuAfterMenuClick(string MenuCode)
        {
            Menu1_AfterMenuClick(MenuCode);
        }
        #region 
        /// <summary>
        /// Routes commands by their display text; only F8 is handled, and only when the barcode
        /// control exists. The manual entry dialog passes its completed barcode to that control's
        /// QueryBarcode.
        /// </summary>
        private void SomeCommandAction(object sender,
      System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            String commandName =
                ((System.Windows.Input.RoutedUICommand)e.Command).Text;
            switch (commandName)
            {
                case "F8":
                    if (bs != null)
                    {
                        ManualBarcode mb = new ManualBarcode();
                        mb.manualBarcodeComplete += new ManualBarcode.ManualBarcodeComplete(bs.QueryBarcode);
                        mb.ShowDialog();
                    }
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Both permission callbacks are registered before the menu loads and the login runs, so
        /// deleg1 can apply button rights when the authority layer calls it. Then exactly one of
        /// the two menus is shown, depending on Common.Mtd.FoolProofing rather than the app setting
        /// read at load; a missing menu is skipped. Errors show their full text.
        /// </summary>
        private void WindowRendered(object sender, EventArgs e)
        {
            try
            {
                bu.SetFormAuthCheckDelegentEvent(new UserAuthority.DAL.D_Api.DelegEvent(deleg1));
                bu.SetFormAuthInitDelegentEvent(new UserAuthority.DAL.D_Api.DelegEvent(deleg1));

                Menu1.MenuLoad();

                bu.Login();
                var microSystemConfig = bu.GetMenu("M007");
                if (microSystemConfig != null)
                {
                    microSystemConfig.Visibility = Common.Mtd.FoolProofing ?Visibility.Visible: Visibility.Collapsed; 
                }

                var manSystemConfig = bu.GetMenu("M041");
                if (manSystemConfig != null)
                {
                    manSystemConfig.Visibility = Common.Mtd.FoolProofing ? Visibility.Collapsed : Visibility.Visible;
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.ToString());
            }
        }

        /// <summary>
        /// Ignores its argument. It enables the Reset, Switch and End buttons only if the authority
        /// list for M037 holds the matching code after trimming. A list with 'Reset ' and 'Finish'
        /// enables Reset and End but leaves Switch disabled. The catch rethrows unchanged.
        /// </summary>
        private void deleg1(string[] p)
        {
            try
            {
                List<AuthModel> listAM = bu.GetAuthByMenuNo("M037");

                bool auth = false;
                foreach (var am in listAM)
                {
                    if (am.AuthNo.Trim() == "Reset")
                    {
                        auth = true;
                        break;
                    }
                }
                FunBtn.ImgReset.IsEnabled = auth;

                auth = false;
                foreach (var am in listAM)
                {
                    if (am.AuthNo.Trim() == "Switch")
                    {
                        auth = true;
                        break;
                    }
                }
                FunBtn.ImgChaDan.IsEnabled = auth;

                auth = false;
                foreach (var am in listAM)
                {
                    if (am.AuthNo.Trim() == "Finish")
                    {
                        auth = true;
                        break;
                    }
                }
                FunBtn.ImgEnd.IsEnabled = auth;
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Forwards a menu click and its authority list to the base window's handler.
        /// </summary>
        private void MenuClickEvent(string pMenuNo, List<AuthModel> pListAuth)
        {
            base.OnMenuClickEvent(pMenuNo, pListAuth);
        }

    }
}
