/*
 * Drives the manual weighing station window: the constructor picks one of four ManualScalePC
 * variants from the MSBucket and MSScaleType settings, then binds the work-order panels to that
 * object's CurrentWorkOrder and the bucket area to the shared real-time weighing object. On load,
 * the window starts a one-second clock, loads the work-order schedule and subscribes to the events
 * that reload it. In bucket mode it also builds the bucket controls in two columns, odd numbers on
 * the left and even on the right, and binds each one by number. Database reads run on
 * BackgroundWorker or Task threads, and their results are pushed back through Dispatcher.Invoke.
 * Menu and MWS1 handlers send operator actions to the scale object or the business layer, then
 * refresh the schedule.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Threading.Tasks;

using AutoScale.Business.StationUI.Manual;
using AutoScale.UserControls;

namespace AutoScale
{
    /// <summary>
    /// ManualScalePC01.xaml 的交互逻辑
    /// </summary>
    public partial class ManualScalePC01 : BaseWindow
    {
        #region "屬性"
        /// <summary>
        /// Reusable buffer for button-click log lines. It is created in Window_Loaded and cleared
        /// before each use, so the click handlers that log need Window_Loaded to have run first.
        /// </summary>
        ArrayList arrLog;

        /// <summary>
        /// Scale logic for this station, chosen in the constructor. The MWS1 handlers call into it
        /// for metering, weight confirmation and ending the work order.
        /// </summary>
        Business.StationUI.Manual.ManualScalePC ms;

        /// <summary>
        /// Barcode-scan control, created only when bucket mode and MSEntryLock are both on.
        /// </summary>
        UserControls.ucBarcodeScanMS bs;

        /// <summary>
        /// Station name passed to the scale-object constructor; ms.StationName is later used when
        /// writing click logs.
        /// </summary>
        string StationName = "PCManualScale";

        /// <summary>
        /// Business object used by GetBucketQty on a worker thread to read bucket quantities.
        /// </summary>
        AutoScale.BLL.Forms.B_MaterialAndBucket bmb = new BLL.Forms.B_MaterialAndBucket();
        #endregion

        #region "建構式"
        /// <summary>
        /// 建構式
        /// </summary>
        public ManualScalePC01()
        {
            InitializeComponent();
            // MSBucket and MSScaleType (0 or 1) together select the variant; for example, MSBucket
            // true with MSScaleType 1 gives ManualScalePCBucket_Big.
            if (!Common.Mtd.MSBucket && Common.Mtd.MSScaleType == 0) ms = new ManualScalePCLittle(StationName);
            else if (!Common.Mtd.MSBucket && Common.Mtd.MSScaleType == 1) ms = new ManualScalePCBig(StationName);
            else if (Common.Mtd.MSBucket && Common.Mtd.MSScaleType == 0) ms = new ManualScalePCBucket_Little(StationName);
            else if (Common.Mtd.MSBucket && Common.Mtd.MSScaleType == 1) ms = new ManualScalePCBucket_Big(StationName);

            // GridMWS and gState share one CurrentWorkOrder instance, so both panels follow the
            // same work-order state. This needs ms to be assigned above.
            GridMWS.DataContext = ms.CurrentWorkOrder;
            gState.DataContext = ms.CurrentWorkOrder;

            // Bucket controls added later inherit this DataContext, so their relative binding
            // paths such as "NO_Metering_3" resolve against RealTimeWeighing.
            GBucketsArea.DataContext = Business.Common.SystemClass.RealTimeValueMS.RealTimeWeighing;
        }
        #endregion

        #region "EVENT"

        #region "Window_Loaded"
        /// <summary>
        /// Builds the runtime part of the window. It shows the machine number, starts the clock and
        /// the first schedule load, and wires the refresh events. In bucket mode it then lays out
        /// the buckets, loads their part numbers and quantities, and applies the lock displays.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Created here rather than at declaration, so the logging handlers rely on the
                // window having loaded.
                arrLog = new ArrayList();

                // Shows the configured machine ID with a leading "#".
                LineNo.Text = "#" + Common.Mtd.MachineID;

                // Clock task: every second it sends the date and time to the UI thread through
                // Dispatcher.Invoke, because the TextBlocks belong to that thread and cannot be
                // set from the task.
                Task t1 = new Task(() =>
                    {
                        while (true)
                        {
                            GridTime.Dispatcher.Invoke((Action)(() =>
                                {
                                    DateTime d = DateTime.Now;
                                    EquipDate.Text = d.ToString("yyyy/MM/dd");
                                    EquipTime.Text = d.ToString("HH:mm:ss");
                                }));
                            System.Threading.Thread.Sleep(1000);
                        }
                    });
                t1.Start();

                // Subscribes to a static business-layer event, so any refresh request raised
                // through B_MainForm reloads this window's schedule.
                BLL.B_MainForm.RefreshWorkOrder += new AutoScale.BLL.B_MainForm.ParamEventArgs(WorkOrderSechdule_Refresh);
                // Checks the database flag off the UI thread. If the connection failed, the error
                // dialog is shown through the application dispatcher, because WMsgBox must be
                // created on the UI thread; otherwise the first schedule load starts.
                Task t2 = new Task(() =>
                    {
                        if (!Common.Mtd.DatabaseConnectionOK)
                        {
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                WMsgBox wmb = new WMsgBox("ERROR", "Database connection failure");
                                wmb.ShowDialog();
                            }));
                        }
                        else WorkOrderSechdule_Refresh();
                    });
                t2.Start();
                
                // The scale object raises this event when its work-order state changes, so the
                // schedule list is reloaded.
                ms.WorkOrderSechduleRefresh += new Action(WorkOrderSechdule_Refresh);

                // QueueChange is static on the ManualScalePC base type, so this handler runs
                // whichever variant raises it.
                Business.StationUI.Manual.ManualScalePC.QueueChange += new Business.StationUI.Manual.ManualScalePC.QueueChangeEventArgs(MicroScale_QueueChange);

                // Everything below runs only in bucket mode.
                if (Common.Mtd.MSBucket)
                {
                    PLCState.Visibility = Visibility.Visible;

                    // Adds a star column with weight 4 to GScaleMain; it takes a share of the
                    // width in proportion to the other star columns.
                    ColumnDefinition cd = new ColumnDefinition();
                    cd.Width = new GridLength(4, GridUnitType.Star);
                    GScaleMain.ColumnDefinitions.Add(cd);

                    GBucketsArea.Visibility = Visibility.Visible;

                    #region 加Tank 行數
                    // Row count is the bucket count divided by two, rounded up. For example, 5
                    // buckets give 5/2 = 2 with remainder 1, so 3 rows; 6 buckets give 3 rows.
                    int remainder = Common.Mtd.MSBucketNum % 2;
                    int rowCount = Common.Mtd.MSBucketNum / 2;
                    if (remainder > 0) rowCount++;

                    // Adds rows to both grids in step until Buckets1 reaches rowCount. Rows
                    // already defined in markup count toward the total.
                    while (Buckets1.RowDefinitions.Count < rowCount)
                    {
                        RowDefinition rd;
                        rd = new RowDefinition();
                        rd.Height = new GridLength(1, GridUnitType.Star);
                        Buckets1.RowDefinitions.Add(rd);

                        rd = new RowDefinition();
                        rd.Height = new GridLength(1, GridUnitType.Star);
                        Buckets2.RowDefinitions.Add(rd);
                    }
                    #endregion
                    #region 加Tank
                    // The left grid holds the odd buckets: j = 0, 1, 2 gives bucketNo 1, 3, 5. The
                    // loop runs over Buckets1's actual row count.
                    for (int j = 0; j < Buckets1.RowDefinitions.Count; j++)
                    {
                        UserControls.ucBucketMS ub = new UserControls.ucBucketMS();
                        int bucketNo = (j + 1) * 2 - 1;
                        ub.Bucket_No = bucketNo.ToString();
                        // The first row gets the upper corner style. A later row gets the lower
                        // corner when bucketNo + 1 equals rowCount * 2, which is the last row;
                        // other rows get the two-sided style. With rowCount 3, bucket 3 is
                        // two-sided and bucket 5 is the lower corner.
                        ub.TbStyle = (j != 0) ? (bucketNo + 1 == rowCount * 2 ? UserControls.uc.UserControlStyles.LeftDownCorner : UserControls.uc.UserControlStyles.LeftBothSideWithoutK)
                                              : UserControls.uc.UserControlStyles.LeftUpCorner;
                        // Each binding path is built from the bucket number and has no explicit
                        // Source, so it binds to the inherited RealTimeWeighing context. A
                        // property with that exact name, for example "BucketLocking_NO5", must
                        // exist there.
                        ub.SetBinding(UserControls.ucBucketMS.xBucketLockStatus, new Binding(string.Format("BucketLocking_NO{0}",bucketNo)));
                        ub.SetBinding(UserControls.ucBucketMS.xDischargeBucketLockStatus, new Binding(string.Format("DischargeBucketLocking_NO{0}", bucketNo)));
                        ub.SetBinding(UserControls.ucBucketMS.xMeteringValue, new Binding(string.Format("NO_Metering_{0}", bucketNo)));
                        ub.SetBinding(UserControls.ucBucketMS.xBucketQtyValue, new Binding(string.Format("NO_BucketQty_{0}", bucketNo)));
                        Buckets1.Children.Add(ub);
                        // Places the control in row j of its grid, so row order matches bucket
                        // order.
                        Grid.SetRow(ub, j);
                    }
                    for (int j = 0; j < Buckets2.RowDefinitions.Count; j++)
                    {
                        UserControls.ucBucketMS ub = new UserControls.ucBucketMS();
                        // The right grid holds the even buckets: j = 0, 1, 2 gives 2, 4, 6. With 5
                        // configured buckets, the right column still gets a bucket 6, because both
                        // grids have the same number of rows.
                        int bucketNo = (j + 1) * 2;
                        ub.Bucket_No = bucketNo.ToString();
                        // Here the last row is found when bucketNo itself equals rowCount * 2;
                        // with rowCount 3, bucket 6 gets the lower corner style.
                        ub.TbStyle = (j != 0) ? (bucketNo == rowCount * 2 ? UserControls.uc.UserControlStyles.RightDownCorner : UserControls.uc.UserControlStyles.RightBothSideWithoutK)
                                              : UserControls.uc.UserControlStyles.RightUpCorner;
                        ub.SetBinding(UserControls.ucBucketMS.xBucketLockStatus, new Binding(string.Format("BucketLocking_NO{0}", bucketNo)));
                        ub.SetBinding(UserControls.ucBucketMS.xDischargeBucketLockStatus, new Binding(string.Format("DischargeBucketLocking_NO{0}", bucketNo)));
                        ub.SetBinding(UserControls.ucBucketMS.xMeteringValue, new Binding(string.Format("NO_Metering_{0}", bucketNo)));
                        ub.SetBinding(UserControls.ucBucketMS.xBucketQtyValue, new Binding(string.Format("NO_BucketQty_{0}", bucketNo)));
                        Buckets2.Children.Add(ub);
                        Grid.SetRow(ub, j);
                    }
                    // Part numbers are filled in asynchronously after the controls exist, because
                    // BindBucketsInfo matches rows by each control's Bucket_No.
                    BindBucketsInfo();
                    #endregion
                    #region 加掃碼上機條
                    //加掃碼上機條
                    if (Common.Mtd.MSEntryLock)
                    {
                        //掃碼人員
                        bs = new UserControls.ucBarcodeScanMS("OfflineManualScale");
                        // After the scanner reports material fed into the tanks, quantities are
                        // reloaded so the displays and low-level colours update.
                        bs.AfterFeedinTanks += new UserControls.ucBarcodeScanMS.FeedinTanks(
                            delegate()
                            {
                                GetBucketQty();
                            });
                        // The scan control is added to the state panel in a hidden state.
                        gState.Children.Add(bs);
                        bs.Visibility = Visibility.Hidden;
                    }

                    #endregion
                    #region "ShowDischargeBucketLock"
                    // When discharge locking is configured, every bucket control in both grids
                    // shows its discharge-lock indicator.
                    if (Common.Mtd.MSDischargeLock)
                    {
                        for (int i = 0; i < Buckets1.Children.Count; i++)
                        {
                            ((UserControls.ucBucketMS)(Buckets1.Children[i])).ShowDischargeBucketLock = true;
                        }
                        for (int i = 0; i < Buckets2.Children.Count; i++)
                        {
                            ((UserControls.ucBucketMS)(Buckets2.Children[i])).ShowDischargeBucketLock = true;
                        }

                    }
                    #endregion
                    #region "ShowBucketLock"
                    // The entry-lock indicator follows the same MSEntryLock setting that creates
                    // the scan control above.
                    if (Common.Mtd.MSEntryLock)
                    {
                        for (int i = 0; i < Buckets1.Children.Count; i++)
                        {
                            ((UserControls.ucBucketMS)(Buckets1.Children[i])).ShowBucketLock = true;
                        }
                        for (int i = 0; i < Buckets2.Children.Count; i++)
                        {
                            ((UserControls.ucBucketMS)(Buckets2.Children[i])).ShowBucketLock = true;
                        }

                    }
                    #endregion
                    #region "GetBucketQty"
                    // First quantity load, after all bucket controls exist so each one can be
                    // coloured.
                    GetBucketQty();
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Any exception during setup stops the remaining steps and is shown to the
                // operator.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Reads bucket info on a worker thread, then on the UI thread sets each bucket control's
        /// Bucket_PN from the row whose BucketNo matches the control's number, and calls BindData.
        /// Controls with no matching row keep whatever they already had.
        /// </summary>
        private void BindBucketsInfo()
        {
            System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();

            worker.DoWork += new System.ComponentModel.DoWorkEventHandler(
            delegate(object send, System.ComponentModel.DoWorkEventArgs args)
            {
                try
                {
                    BLL.B_MainForm bmf = new BLL.B_MainForm();
                    // One DataView is reused for every control by changing its RowFilter before
                    // each lookup.
                    System.Data.DataTable ds2 = bmf.GetBucketsInfo();
                    System.Data.DataView dv = new System.Data.DataView(ds2);

                    // Invoke blocks the worker until the UI update finishes, and the DataView is
                    // only read inside this block.
                    GBucketsArea.Dispatcher.Invoke(
                    new Action(() =>
                    {
                        int i;
                        for (i = 0; i < Buckets1.Children.Count; i++)
                        {
                            UserControls.ucBucketMS n = (UserControls.ucBucketMS)(Buckets1.Children[i]);

                            // The match here is on the plain number, for example '3'. GetBucketQty
                            // matches on the padded form 'MT.03' instead.
                            dv.RowFilter = "BucketNo='" + n.Bucket_No  + "'";
                            if (dv.Count > 0)
                            {
                                n.Bucket_PN = dv[0]["PartNo"].ToString();
                                n.BindData();
                            }
                        }
                        for (i = 0; i < Buckets2.Children.Count; i++)
                        {
                            UserControls.ucBucketMS n = (UserControls.ucBucketMS)(Buckets2.Children[i]);

                            dv.RowFilter = "BucketNo='" + n.Bucket_No  + "'";
                            if (dv.Count > 0)
                            {
                                n.Bucket_PN = dv[0]["PartNo"].ToString();
                                n.BindData();
                            }
                        }
                    }));
                }
                catch (Exception ex)
                {
                    // Errors are shown and also written to the MicroScaleHistory log.
                    MessageBox.Show(ex.Message);
                    Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.MicroScaleHistory);
                }
            });

            worker.RunWorkerAsync();
        }
        #endregion

        #region "MicroScale_QueueChange"
        /// <summary>
        /// Handles the static queue-change event. It reloads quantities only in bucket mode, and
        /// errors are logged to AppDebug rather than shown.
        /// </summary>
        private void MicroScale_QueueChange()
        {
            try
            {
                if (Common.Mtd.MSBucket)
                {
                    //預警數更改
                    GetBucketQty();
                }
                
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.AppDebug);
            }
        }
        #endregion
        
        #region "WorkOrderSechdule_Refresh"
        /// <summary>
        /// Reloads the work-order schedule into MWS1. It is called from the load task, the static
        /// RefreshWorkOrder event, the scale object's event and the switch and force-end handlers,
        /// and each call starts its own worker.
        /// </summary>
        private void WorkOrderSechdule_Refresh()
        {
            // This try/catch covers only creating and starting the worker. An exception inside
            // DoWork is captured by the BackgroundWorker, not by this catch.
            try
            {
                
                System.ComponentModel.BackgroundWorker workerWorkOrderSechduleRefresh
                = new System.ComponentModel.BackgroundWorker();

                workerWorkOrderSechduleRefresh.DoWork += new System.ComponentModel.DoWorkEventHandler(
                delegate(object send, System.ComponentModel.DoWorkEventArgs args)
                {
                    AutoScale.BLL.Forms.B_ManualScalePC bmsp = new AutoScale.BLL.Forms.B_ManualScalePC();
                    // The schedule query runs on the worker thread so the UI does not wait on the
                    // database.
                    System.Data.DataTable dtWO = bmsp.GetWOSchedule();

                    GridMWS.Dispatcher.Invoke(
                    new Action(() =>
                    {
                        // Each refresh assigns a new collection instead of clearing the old one,
                        // so MWS1 receives a fresh list.
                        MWS1.ListScheduleDetails =
                                new System.Collections.ObjectModel.ObservableCollection<AutoScale.Model.ManualPC.ScheduleDetail>();
                        AutoScale.Model.ManualPC.ScheduleDetail sd;
                        foreach (System.Data.DataRow dr in dtWO.Rows)
                        {
                            sd = new AutoScale.Model.ManualPC.ScheduleDetail();
                            sd.WorkOrderNo = dr["WorkOrderNo"].ToString();
                            sd.FormulaNo = dr["FormulaNo"].ToString();
                            sd.FormulaName = dr["FormulaName"].ToString();
                            sd.Batch = dr["Batch"].ToString();
                            // OrderState must be text that Int32.Parse accepts, or the loop stops
                            // at that row.
                            sd.MaterialMeteringState = Int32.Parse(dr["OrderState"].ToString());

                            MWS1.ListScheduleDetails.Add(sd);
                        }
                    }));
                });
                workerWorkOrderSechduleRefresh.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion


        #region "GetBucketQty"
        /// <summary>
        /// Reads bucket quantities on a worker thread. When a low-level threshold is set, each
        /// bucket control is coloured on the UI thread; the worker then writes formatted quantities
        /// into RealTimeWeighing, which the bound controls display.
        /// </summary>
        void GetBucketQty()
        {
            System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();

            worker.DoWork += new System.ComponentModel.DoWorkEventHandler(
            delegate(object send, System.ComponentModel.DoWorkEventArgs args)
            {
                try
                {
                    DataSet ds2 = bmb.GetBucketsQty();

                    // A null DataSet or one with no tables skips both the colouring and the
                    // quantity update.
                    if (ds2 != null)
                    {
                        if (ds2.Tables.Count > 0)
                        {
                            // A threshold of zero or less turns off the low-level colouring
                            // completely.
                            if (Common.Mtd.BucketLowGaugeValue > 0)
                            {
                                //預警數顏色更改
                                GBucketsArea.Dispatcher.Invoke(
                                new Action(() =>
                                {
                                    bool g = false;
                                    for (int i = 0; i < Buckets1.Children.Count; i++)
                                    {
                                        DataView dv = new DataView(ds2.Tables[0]);
                                        // The filter uses "MT." plus the bucket number padded to
                                        // two digits: Bucket_No "3" becomes 'MT.03', while "10"
                                        // stays 'MT.10'.
                                        dv.RowFilter = "BucketNo='MT." + ((UserControls.ucBucketMS)(Buckets1.Children[i])).Bucket_No.PadLeft(2, '0') + "'";
                                        if (dv.Count > 0)
                                        {
                                            // A quantity at or below the threshold turns the
                                            // bucket red. With a threshold of 50, Qty 50 is red
                                            // and Qty 51 uses the default colour.
                                            if (Decimal.Parse(dv[0]["Qty"].ToString()) <= Common.Mtd.BucketLowGaugeValue)
                                            {
                                                ((UserControls.ucBucketMS)(Buckets1.Children[i])).BucketStatusColor = UserControls.uc.BucketsColor.Red;
                                                g = true;
                                            }
                                            else ((UserControls.ucBucketMS)(Buckets1.Children[i])).BucketStatusColor = UserControls.uc.BucketsColor.Default;
                                        }
                                        else
                                        {
                                            ((UserControls.ucBucketMS)(Buckets1.Children[i])).BucketStatusColor = UserControls.uc.BucketsColor.Red;
                                            g = true;
                                        }
                                        
                                    }

                                    for (int i = 0; i < Buckets2.Children.Count; i++)
                                    {
                                        DataView dv = new DataView(ds2.Tables[0]);
                                        dv.RowFilter = "BucketNo='MT." + ((UserControls.ucBucketMS)(Buckets2.Children[i])).Bucket_No.PadLeft(2, '0') + "'";
                                        if (dv.Count > 0)
                                        {
                                            if (Decimal.Parse(dv[0]["Qty"].ToString()) <= Common.Mtd.BucketLowGaugeValue)
                                            {
                                                ((UserControls.ucBucketMS)(Buckets2.Children[i])).BucketStatusColor = UserControls.uc.BucketsColor.Red;
                                                g = true;
                                            }
                                            else ((UserControls.ucBucketMS)(Buckets2.Children[i])).BucketStatusColor = UserControls.uc.BucketsColor.Default;
                                        }
                                        else
                                        {
                                            ((UserControls.ucBucketMS)(Buckets2.Children[i])).BucketStatusColor = UserControls.uc.BucketsColor.Red;
                                            g = true;
                                        }
                                    }
                                }));
                            }

                            // This loop runs on the worker thread and sets RealTimeWeighing
                            // properties directly; bindings display the new text.
                            foreach (System.Data.DataRow dr in ds2.Tables[0].Rows)
                            {
                                // Only MT.01 to MT.08 are mapped, so rows for higher bucket
                                // numbers are ignored. Each value is formatted with N0, so 1234.4
                                // shows as "1,234" under en-US.
                                switch (dr["BucketNo"].ToString())
                                {
                                    case "MT.01":
                                        Business.Common.SystemClass.RealTimeValueMS.RealTimeWeighing.NO_BucketQty_1 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "MT.02":
                                        Business.Common.SystemClass.RealTimeValueMS.RealTimeWeighing.NO_BucketQty_2 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "MT.03":
                                        Business.Common.SystemClass.RealTimeValueMS.RealTimeWeighing.NO_BucketQty_3 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "MT.04":
                                        Business.Common.SystemClass.RealTimeValueMS.RealTimeWeighing.NO_BucketQty_4 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "MT.05":
                                        Business.Common.SystemClass.RealTimeValueMS.RealTimeWeighing.NO_BucketQty_5 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "MT.06":
                                        Business.Common.SystemClass.RealTimeValueMS.RealTimeWeighing.NO_BucketQty_6 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "MT.07":
                                        Business.Common.SystemClass.RealTimeValueMS.RealTimeWeighing.NO_BucketQty_7 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "MT.08":
                                        Business.Common.SystemClass.RealTimeValueMS.RealTimeWeighing.NO_BucketQty_8 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures here are only written to the AppDebug log; nothing is shown to the
                    // operator.
                    Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.AppDebug);
                }
            });

            worker.RunWorkerAsync();

        }
        #endregion

        #region "ucMenu1"

        /// <summary>
        /// Receives menu codes routed through OnMenuAfterMenuClick. "MaterialAndBucket" reloads
        /// part numbers, "BucketStock" reloads quantities, and any other code does nothing.
        /// </summary>
        private void Menu1_AfterMenuClick(string MenuCode)
        {
            switch (MenuCode)
            {
                case "MaterialAndBucket":
                    GridMWS.Dispatcher.Invoke(
                    new Action(() =>
                    {
                        BindBucketsInfo();
                    }));
                    break;
                case "BucketStock":
                    GetBucketQty();
                    break;
            }
        }

        /// <summary>
        /// Empty; language changes reach the menu through OnChangeLanguage instead.
        /// </summary>
        private void Menu1_ChangeLang(string MenuCode)
        {
        }
        #endregion
        #region "Switch WO"

        /// <summary>
        /// Requires a non-empty current work order, then asks the business layer for a candidate
        /// for the given bucket and takes the id and SortID of the first returned row. It returns
        /// false with a message when there is no work order or no candidate, and otherwise calls
        /// SwitchWorkOrder and returns true. Exceptions are passed on to the caller.
        /// </summary>
        private bool CheckSwitchWO(string WO,int BucketNo)
        {
            try
            {
                AutoScale.BLL.AWS.B_WorkOrder bll = new AutoScale.BLL.AWS.B_WorkOrder();
                if (string.IsNullOrEmpty(WO))
                {
                    // TryFindResource returns null when the key is missing, so the built-in text
                    // is used instead. The same pattern is used for A0022 to A0024.
                    object o = this.TryFindResource("A0021");
                    string ss = o == null ? "当前无工单在生产！" : o.ToString();
                    MessageBox.Show(ss);
                    return false;
                }
                System.Data.DataTable tab = bll.GetSwitchWorkOrder(BucketNo);
                int id = 0;
                int OldSortID = 0;
                if (tab.Rows.Count > 0)
                {
                    id = int.Parse(tab.Rows[0]["id"].ToString());
                    OldSortID = int.Parse(tab.Rows[0]["SortID"].ToString());
                }
                else
                {
                    object o = this.TryFindResource("A0022");
                    string ss = o == null ? "无新工单需要插单！" : o.ToString();
                    MessageBox.Show(ss);
                    return false;
                }
                bll.SwitchWorkOrder(WO, id, OldSortID);
                return true;
            }
            catch
            {
                throw;
            }
        }

        #endregion
        #region "MWS1方法"

        /// <summary>
        /// Asks for confirmation, and on Yes only reloads the schedule. Answering No returns before
        /// the refresh.
        /// </summary>
        void MWS_SwitchWorkOrder()
        {
            try
            {
                object o = this.TryFindResource("A0023");
                string s = o==null?"确定插单?":o.ToString();
                if (MessageBox.Show(s, "Message", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No) return;
                WorkOrderSechdule_Refresh();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// On confirmation, calls EndWorkOrderForManualScale with 0, then reloads the schedule so
        /// the list shows the change.
        /// </summary>
        void MWS_ForceEndingWorkOrder()
        {
            try
            {
                object o = this.TryFindResource("A0024");
                string s = o==null?"确定结束正在生产的工单?":o.ToString();
                if (MessageBox.Show(s, "Message", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No) return;

                AutoScale.BLL.AWS.B_WorkOrder bwo = new AutoScale.BLL.AWS.B_WorkOrder();
                bwo.EndWorkOrderForManualScale(0);

                WorkOrderSechdule_Refresh();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Starts metering only when the scale is online and not already metering, so repeated
        /// clicks do not restart a running cycle.
        /// </summary>
        void MWS1_MachineRun()
        {
            try
            {
                if (!ScaleState.OnLine) return;
                if (ms != null)
                {
                    if (!ms.CurrentWorkOrder.CurrentState.SystemMetering)
                    {
                        ms.MeteringStart();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Confirms the weight only while metering is in progress; the click is logged under the
        /// station name first.
        /// </summary>
        void MWS1_WeighingOk()
        {
            try
            {
                if (!ScaleState.OnLine) return;
                if (ms != null)
                {
                    if (ms.CurrentWorkOrder.CurrentState.SystemMetering)
                    {
                        arrLog.Clear();
                        arrLog.Add("按下工单结束按钮");
                        Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.ButtonClick, ms.StationName);
                        ms.WeightConform();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Uses the same A0024 prompt as the force-end handler. Unlike that handler, it calls
        /// WorkCommandEnd on the scale object, and only while metering is in progress.
        /// </summary>
        void MWS1_WorkOrderGiveUp()
        {
            try
            {
                object o = this.TryFindResource("A0024");
                string s = o==null?"确定结束正在生产的工单?":o.ToString();
                if (MessageBox.Show(s, "Message", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No) return;

                if (ms != null)
                {
                    if (ms.CurrentWorkOrder.CurrentState.SystemMetering)
                    {
                        arrLog.Clear();
                        arrLog.Add("按下工单结束按钮");
                        Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.ButtonClick, ms.StationName);
                        ms.WorkCommandEnd();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Opens the settings dialog modally for the "PCManualScale" station, the same value held
        /// in StationName.
        /// </summary>
        void MWS1_ParamSetting()
        {
            try
            {
                ScaleSetting ss = new ScaleSetting("PCManualScale");
                ss.ShowDialog();
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion
        /// <summary>
        /// Registers deleg1 as both the authority-check and authority-init callback, then loads the
        /// menu. The menu must be loaded before the GetMenu lookups, and Login runs after the
        /// visibility changes.
        /// </summary>
        private void WindowRendered(object sender, EventArgs e)
        {
            try
            {
                bu.SetFormAuthCheckDelegentEvent(new UserAuthority.DAL.D_Api.DelegEvent(deleg1));
                bu.SetFormAuthInitDelegentEvent(new UserAuthority.DAL.D_Api.DelegEvent(deleg1));
                Menu1.MenuLoad();
                System.Windows.Controls.MenuItem m = bu.GetMenu("M006");
                // M006, M014, M016 and M018 are visible only in bucket mode.
                if (m != null) m.Visibility = Common.Mtd.MSBucket ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                m = bu.GetMenu("M007");
                // M007 is shown only with entry locking and M041 only without it, so at most one
                // of the two is visible.
                if (m != null) m.Visibility = Common.Mtd.MSEntryLock ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                m = bu.GetMenu("M041");
                if (m != null) m.Visibility = Common.Mtd.MSEntryLock ? System.Windows.Visibility.Collapsed: System.Windows.Visibility.Visible;
                m = bu.GetMenu("M014");
                if (m != null) m.Visibility = Common.Mtd.MSBucket ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                m = bu.GetMenu("M016");
                if (m != null) m.Visibility = Common.Mtd.MSBucket ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                m = bu.GetMenu("M018");
                if (m != null) m.Visibility = Common.Mtd.MSBucket ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                m = bu.GetMenu("M046");
                // M046, M015, M017, M020 and M054 are always collapsed on this window, whatever
                // the settings.
                if (m != null) m.Visibility = System.Windows.Visibility.Collapsed;
                m = bu.GetMenu("M015");
                if (m != null) m.Visibility = System.Windows.Visibility.Collapsed;
                m = bu.GetMenu("M017");
                if (m != null) m.Visibility = System.Windows.Visibility.Collapsed;
                m = bu.GetMenu("M020");
                if (m != null) m.Visibility = System.Windows.Visibility.Collapsed;
                m = bu.GetMenu("M054");
                if (m != null) m.Visibility = System.Windows.Visibility.Collapsed;

                bu.Login();
            }
            catch (Exception ex)
            {
                // The full exception text, including the stack trace, is shown here rather than
                // just the message.
                MessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// Authority callback: fetches the authority list for menu M037 into a local; any exception
        /// is passed on to the caller.
        /// </summary>
        void deleg1(string[] p)
        {
            try
            {
                List<UserAuthority.Model.AuthModel> lst = bu.GetAuthByMenuNo("M037");
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Authority API instance, created with the window and used by WindowRendered and deleg1.
        /// </summary>
        UserAuthority.BLL.B_Api bu = new UserAuthority.BLL.B_Api();
        /// <summary>
        /// Forwards a menu click, with its authority list, to the base window's handling.
        /// </summary>
        private void MenuClickEvent(string pMenuNo, List<UserAuthority.Model.AuthModel> pListAuth)
        {
            base.OnMenuClickEvent(pMenuNo, pListAuth);
        }

        #region "OnChangeLanguage"
        /// <summary>
        /// Passes the selected language code to the menu so it can switch its own text.
        /// </summary>
        protected override void OnChangeLanguage(string LanguageCode)
        {
            Menu1._changeLanguage(LanguageCode);
        }
        #endregion
        #region "OnMenuAfterMenuClick"
        /// <summary>
        /// Routes menu clicks raised through the base window to Menu1_AfterMenuClick.
        /// </summary>
        protected override void OnMenuAfterMenuClick(string MenuCode)
        {
            Menu1_AfterMenuClick(MenuCode);
        }
        #endregion

        #endregion
    }
}
