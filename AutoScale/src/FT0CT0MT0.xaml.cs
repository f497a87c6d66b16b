/*
 * Runs the main screen of a multi-bucket weighing line, showing bucket stock, live and target
 * weights, the scale's job queue, the work order schedule and error barcodes. Window_Loaded sizes
 * the grids from Mtd.MachineType, creates the bucket, weighing, queue and schedule cells, and
 * binds them by property name to the shared RealTimeValue objects. It then starts background work:
 * a clock task, the first schedule load, and a 15 second schedule poll when MES is used. It also
 * attaches the MicroScale control and, when fool-proofing is on, the barcode scanner. MicroScale
 * events drive MicroScale_QueueChange and GetBucketQty, which repaint the queue and error cells,
 * mark low-stock buckets, switch the PC alarm and push stock to Modbus. Function buttons and menu
 * codes are routed to MicroScale or to work order updates, and WindowRendered sets up the
 * permission callback that enables those buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.ComponentModel;
using System.Windows.Threading;
using System.Configuration;
using System.Data;
using Common;
using AutoScale.BLL;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Model;
using AutoScale.BLL.Forms;
using AutoScale.Business.StationUI;
using AutoScale.UserControls;
using AutoScale.Business.PropertyUI;
using static AutoScale.UserControls.uc;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Data.SqlClient;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Automation;
using System.Windows.Interop;
using AutoScale.Business;
using UserAuthority.BLL;

namespace AutoScale
{
    /// <summary>
    /// FT0CT0MT0.xaml 的交互逻辑
    /// </summary>
    /// 
    public partial class FT0CT0MT0 : BaseWindow
    {
        /// <summary>
        /// Used only by GetBucketQty to read the current stock of every bucket.
        /// </summary>
        private B_MaterialAndBucket bmb = new B_MaterialAndBucket();
        /// <summary>
        /// Holds the MicroScale control created in Window_Loaded. It is null until then, so every
        /// caller checks it before calling into the scale.
        /// </summary>
        private MicroScale ms = null;
        /// <summary>
        /// Holds the scanner control, which is created only when the FoolProofing app setting is
        /// exactly "Y". It stays null otherwise, and the F8 handler relies on that null to do
        /// nothing.
        /// </summary>
        private ucBarcodeScan bs;
        private Business.Common.SystemClass.DeviceService ds = Business.Common.SystemClass.LoadDeviceXml.listDeviceServices.Where(g=>g.Name=="MMicroScale01").FirstOrDefault();

        /// <summary>
        /// Number of schedule rows on screen; WorkOrderSechdule_Refresh also passes it to
        /// GetWorkOrderList as (6 / 2 - 1, 6), that is (2, 6), and caps the rows shown at 6.
        /// </summary>
        int WO_ListCount = 6;

        /// <summary>
        /// Created in WindowRendered and read later by deleg1, so deleg1 must not run before
        /// WindowRendered has assigned it.
        /// </summary>
        B_Api bu;


        /// <summary>
        /// Sets the DataContext of each container before Window_Loaded adds child cells, so the
        /// bindings created there with bare paths such as "NO_3" resolve against these shared
        /// RealTimeValue objects.
        /// </summary>
        public FT0CT0MT0()
        {
            InitializeComponent();
            this.RealTimeGrid.DataContext = RealTimeValue.RealTimeWeighing;
            this.ErrorMsg.DataContext = RealTimeValue.MachineAlarm;
            this.Barcode.DataContext = RealTimeValue.RealTimeWeighing;
            this.GBucketsArea.DataContext = RealTimeValue.RealTimeWeighing;
            this.FunBtn.DataContext = RealTimeValue.AutoManualNotify;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Adds one star-sized column to each of the four grids per pass until Buckets1 has
                // MachineType / 2 columns. With MachineType 20 each grid gets 10 columns; integer
                // division means an odd MachineType such as 21 also gives 10.
                while (Buckets1.ColumnDefinitions.Count < Mtd.MachineType / 2)
                {
                    ColumnDefinition cd = new ColumnDefinition();
                    cd.Width = new GridLength(1, GridUnitType.Star);
                    Buckets1.ColumnDefinitions.Add(cd);

                    cd = new ColumnDefinition();
                    cd.Width = new GridLength(1, GridUnitType.Star);
                    Buckets2.ColumnDefinitions.Add(cd);

                    cd = new ColumnDefinition();
                    cd.Width = new GridLength(1, GridUnitType.Star);
                    RealTimeGrid.ColumnDefinitions.Add(cd);

                    cd = new ColumnDefinition();
                    cd.Width = new GridLength(1, GridUnitType.Star);
                    QueueGrid.ColumnDefinitions.Add(cd);
                }
                // The top row holds the odd-numbered buckets: column i shows bucket 2i+1, so
                // columns 0, 1, 2 show buckets 1, 3, 5.
                for (int i = 0; i < Buckets1.ColumnDefinitions.Count; i++)
                {
                    var ub = new ucBucket2();
                    int no = (i + 1) * 2 - 1;
                    ub.Bucket_No = no.ToString();
                    // Only the last odd bucket gets the right-edge style, the one whose number
                    // plus one equals MachineType. With MachineType 20 that is bucket 19.
                    ub.TbStyle = (no + 1) == Mtd.MachineType ? UserControlStyles.Right : UserControlStyles.Num7;

                    // Binding paths are built from the bucket number, so bucket 3 reads
                    // BucketLocking_NO3, NO_Metering_3 and NO_BucketQty_3 from RealTimeWeighing
                    // through GBucketsArea's DataContext.
                    ub.SetBinding(ucBucket2.xBucketLockStatus, new Binding(string.Format("BucketLocking_NO{0}", no)));
                    ub.SetBinding(ucBucket2.xMeteringValue, new Binding(string.Format("NO_Metering_{0}", no)));
                    ub.SetBinding(ucBucket2.xBucketQtyValue, new Binding(string.Format("NO_BucketQty_{0}", no)));
                    // Both rows share one handler, which receives the bucket number and opens the
                    // parameter editor for that bucket's work order.
                    ub.BucketDoubleClick += ub_BucketDoubleClick;
                    Buckets1.Children.Add(ub);
                    Grid.SetColumn(ub, i);
                }
                // The bottom row holds the even-numbered buckets: column i shows bucket 2i+2, and
                // the bucket equal to MachineType (for example 20) gets the left-edge style.
                for (int i = 0; i < Buckets2.ColumnDefinitions.Count; i++)
                {
                    var ub = new ucBucket2();
                    int no = (i + 1) * 2;
                    ub.Bucket_No = no.ToString();
                    ub.TbStyle = no == Mtd.MachineType ? UserControlStyles.Left : UserControlStyles.Num8;

                    ub.SetBinding(ucBucket2.xBucketLockStatus, new Binding(string.Format("BucketLocking_NO{0}", no)));
                    ub.SetBinding(ucBucket2.xMeteringValue, new Binding(string.Format("NO_Metering_{0}", no)));
                    ub.SetBinding(ucBucket2.xBucketQtyValue, new Binding(string.Format("NO_BucketQty_{0}", no)));
                    ub.BucketDoubleClick += ub_BucketDoubleClick;
                    Buckets2.Children.Add(ub);
                    Grid.SetColumn(ub, i);
                }
                BucketHead1.TbStyle = UserControlStyles.LeftUpCorner;
                BucketHead2.TbStyle = UserControlStyles.LeftDownCorner;

                // One live-weight cell per column, numbered from 1. Cell n binds NO_n,
                // NO_SetWeight_n and Alarm_NO_n, and only the last column gets the right-side
                // style.
                for (int i = 0; i < RealTimeGrid.ColumnDefinitions.Count; i++)
                {
                    var ub = new ucRealTimeWeighing();
                    int no = i + 1;
                    ub.TbStyle = no == RealTimeGrid.ColumnDefinitions.Count ? UserControlStyles.RightSide : UserControlStyles.Comm;

                    ub.SetBinding(ucRealTimeWeighing.xRealTimeValue, new Binding(string.Format("NO_{0}", no)));
                    ub.SetBinding(ucRealTimeWeighing.xTargetValue, new Binding(string.Format("NO_SetWeight_{0}", no)));
                    ub.SetBinding(ucRealTimeWeighing.xAlarmValue, new Binding(string.Format("Alarm_NO_{0}", no)));

                    RealTimeGrid.Children.Add(ub);
                    Grid.SetColumn(ub, i);
                }

                // Queue cells are created empty here; MicroScale_QueueChange fills them whenever
                // the scale's queue changes.
                for (int i = 0; i < QueueGrid.ColumnDefinitions.Count; i++)
                {
                    var ub = new ucWorkingOrder();
                    int no = i + 1;
                    ub.TbStyle = no == QueueGrid.ColumnDefinitions.Count ? UserControlStyles.RightSide : UserControlStyles.Comm;

                    QueueGrid.Children.Add(ub);
                    Grid.SetColumn(ub, i);
                }
                this.ErrorMsg.FontColor = CellFontColor.Red;

                // Pads the schedule grid to WO_ListCount rows, then puts one schedule cell in each
                // row. Only the sixth row gets the bottom-edge style.
                while (GWoSchedule.RowDefinitions.Count < WO_ListCount)
                {
                    RowDefinition rd = new RowDefinition();
                    rd.Height = new GridLength(1, GridUnitType.Star);
                    GWoSchedule.RowDefinitions.Add(rd);
                }
                for (int i = 0; i < GWoSchedule.RowDefinitions.Count; i++)
                {
                    var ub = new ucWoSchedule();
                    if ((i + 1) == WO_ListCount)
                        ub.TbStyle = UserControlStyles.DownSide;
                    GWoSchedule.Children.Add(ub);
                    Grid.SetRow(ub, i);
                }

                this.ErrorBarcode1.TbStyle = UserControlStyles.UpSide;
                this.ErrorBarcode2.TbStyle = UserControlStyles.NoCornerCenter;
                this.ErrorBarcode3.TbStyle = UserControlStyles.DownSide;

                // Shows the machine ID as the line number, for example "#3".
                this.LineNo.Text = "#" + Mtd.MachineID;

                // Clock loop that never ends. It runs on a pool thread, so each tick must be
                // marshalled to the UI thread before it touches the text blocks, and it then
                // sleeps one second.
                Task ta = new Task(() =>
                {
                    while (true)
                    {
                        GridTime.Dispatcher.Invoke(new Action(() =>
                        {
                            DateTime dt = DateTime.Now;
                            EquipDate.Text = dt.ToString("yyyy/MM/dd");
                            EquipTime.Text = dt.ToString("HH:mm:ss");
                        }));
                        Thread.Sleep(1000);
                    }
                });
                ta.Start();

                // Subscribes to B_MainForm's static RefreshWorkOrder event, so other screens can
                // ask this window to reload its schedule.
                B_MainForm.ParamEventArgs WO_e = () =>
                {
                    WorkOrderSechdule_Refresh();
                };
                B_MainForm.RefreshWorkOrder += WO_e;

                // First schedule load, run off the UI thread. On a failed database check it shows
                // the error dialog through the application dispatcher instead of querying.
                Task tk = new Task(() =>
                {
                    if (!Mtd.DatabaseConnectionOK)
                    {
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            WMsgBox wmb = new WMsgBox("ERROR", "Database connection failure");
                            wmb.ShowDialog();
                        }), null);
                    }
                    else
                        WorkOrderSechdule_Refresh();
                });
                tk.Start();


                // Must run after the bucket cells above exist, because it casts the children of
                // Buckets1 and Buckets2 to ucBucket2.
                BindBucketsInfo();


                // Only the exact value "Y" turns on fool-proofing. Then the scanner is added
                // hidden, a tank feed refreshes the stock display, and every bucket shows its lock
                // indicator.
                if (System.Configuration.ConfigurationManager.AppSettings["FoolProofing"].ToString() == "Y")
                {
                    bs = new UserControls.ucBarcodeScan();
                    bs.AfterFeedinTanks += delegate()
                    {
                        GetBucketQty();
                    };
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
                // The scale control is created after the bucket cells, so the handlers wired below
                // can reach them safely.
                ms = new MicroScale();
                ms.Margin = new System.Windows.Thickness(10);


                // manualRefresh and QueueChange are separate hooks: the first only reloads stock,
                // while the second (a static event) repaints the queue, error barcodes, stock and
                // work order list.
                ms.manualRefresh += ms_manualRefresh;
                MicroScale.QueueChange += MicroScale_QueueChange;
                // With MES present, each finished batch is passed to BatchCompleteReporter with
                // its work order and batch number, and a second endless loop reloads the schedule
                // every 15 seconds.
                if (Mtd.MESExist)
                {
                    MicroScale.BatchComplete += (string WorkOrderNo, int Batch) =>
                    {
                        new Forms.BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch);
                    };
                    //开启一个线程每隔15s检查MES生产计划状态
                    Task tb = new Task(() =>
                    {
                        while (true)
                        {
                            // Sleeps before the first refresh, since the task started above has
                            // already done the initial load.
                            Thread.Sleep(15000);
                            WorkOrderSechdule_Refresh();
                        }
                    });
                    tb.Start();
                }
                PLCStateGrid.Children.Add(ms);

                // Called after ms is assigned, so the low-stock check inside GetBucketQty can
                // already turn the PC alarm on or off through the scale.
                GetBucketQty();
                // Wrapped on its own so that a failure hooking the Modbus refresh event only shows
                // a message and does not reach the outer catch.
                try
                {
                    if (Mtd.UseModbusInterface)
                    {
                        ModbusServer.CustomFunCodeRefreshWOEvent += WorkOrderSechdule_Refresh;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }




            }
            catch (Exception ex)
            {
                // Any earlier failure skips every remaining setup step; the message is shown and
                // then logged as a data access error.
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DataAccess);
            }
        }


        /// <summary>
        /// Does nothing if the bucket has no current work order. After the editor reports
        /// FinishUpdate, RealTimeValue reloads that work order's parameters so the screen picks up
        /// the changes.
        /// </summary>
        void ub_BucketDoubleClick(int BucketNo)
        {
            try
            {
                string Wo = RealTimeValue.GetWorkOrderNo(BucketNo);
                if (string.IsNullOrWhiteSpace(Wo))
                    return;

                Forms.frm_ModifyParameter fm = new Forms.frm_ModifyParameter(Wo, BucketNo);
                fm.FinishUpdate += () =>
                {
                    RealTimeValue.UpdateWorkOrderParameter(Wo);
                };
                fm.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DataAccess);
            }
        }

        /// <summary>
        /// Reloads bucket stock when the scale asks for a manual refresh; errors are only logged
        /// and never shown.
        /// </summary>
        void ms_manualRefresh(object obj)
        {
            try
            {
                GetBucketQty();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DataAccess);
            }
        }

        /// <summary>
        /// Raised through MicroScale's static QueueChange event. It repaints through
        /// Dispatcher.Invoke, which blocks the caller until the UI thread has finished, and only
        /// then starts the stock reload and work order list refresh.
        /// </summary>
        void MicroScale_QueueChange()
        {
            //刷新界面下方的队列
            QueueGrid.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    for (int i = 0; i < QueueGrid.Children.Count; i++)
                    {
                        // Cells are filled from the end of the queue backwards: cell 0 shows the
                        // last element, cell 1 the one before it. Cells with no queue element are
                        // blanked.
                        var no = MicroScale.qScaleSchedulingModels.Count - 1 - i;
                        // Example: with 3 jobs queued and 5 cells, cells 0, 1, 2 show queue
                        // positions 2, 1, 0, and cells 3 and 4 are blanked.
                        if (no >= 0)
                        {
                            ucWorkingOrder ub = (ucWorkingOrder)QueueGrid.Children[i];
                            ub.R0Text = MicroScale.qScaleSchedulingModels.ElementAt(no).WorkOrderNo;
                            ub.R1Text = MicroScale.qScaleSchedulingModels.ElementAt(no).CurrentBatch.ToString();

                            // The batch number turns red when the job has any alarm of type 2 or
                            // 3. Otherwise, including when there is no alarm list at all, it uses
                            // the green colour (18, 250, 177).
                            if (MicroScale.qScaleSchedulingModels.ElementAt(no).listAlarmInformationModels != null)
                            {
                                if (MicroScale.qScaleSchedulingModels.ElementAt(no).listAlarmInformationModels.Where(at => at.AlarmType == 2 || at.AlarmType == 3).Count() > 0)
                                {
                                    ub.R1Foreground = System.Windows.Media.Colors.Red;
                                }//当 越限或限差时 批次颜色为红色
                                else
                                {
                                    ub.R1Foreground = System.Windows.Media.Color.FromRgb(18, 250, 177);
                                }
                            }
                            else
                            {
                                ub.R1Foreground = System.Windows.Media.Color.FromRgb(18, 250, 177);
                            }

                            // Only a job that is weighing shows totals; any other job shows "0"
                            // for both target and actual.
                            if (MicroScale.qScaleSchedulingModels.ElementAt(no).isWeighing)
                            {
                                // The channel filter uses the cell position i, not the queue
                                // position. Cell 1 sums formula lines with ChannelNo_Sort up to 4,
                                // and SetValue is multiplied by 1000 before summing, so a set
                                // value of 0.25 adds 250. R3 sums the weighed values over the same
                                // lines, and a null formula list gives "0".
                                ub.R2Text = MicroScale.qScaleSchedulingModels.ElementAt(no).listFormulaModels == null ? "0" : MicroScale.qScaleSchedulingModels.ElementAt(no).listFormulaModels.Where(cs => cs.ChannelNo_Sort <= 2 * i + 2).Sum(st => double.Parse((st.SetValue * 1000M).ToString())).ToString();
                                ub.R3Text = MicroScale.qScaleSchedulingModels.ElementAt(no).listFormulaModels != null ? MicroScale.qScaleSchedulingModels.ElementAt(no).listFormulaModels.Where(cs => cs.ChannelNo_Sort <= 2 * i + 2).Sum(wt => wt.WeighingValue).ToString() : "0";
                            }
                            else
                            {
                                ub.R2Text = "0";
                                ub.R3Text = "0";
                            }

                            // Pushes the R0 to R3 values into the cell's display; setting them
                            // alone does not update what is shown.
                            ub.bindData();
                        }
                        else
                        {
                            ucWorkingOrder ub = (ucWorkingOrder)QueueGrid.Children[i];
                            ub.R0Text = string.Empty;
                            ub.R1Text = string.Empty;
                            ub.R2Text = string.Empty;
                            ub.R3Text = string.Empty;
                            ub.bindData();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.DataAccess);
                }
            }));


            //刷新界面下方的错误条码
            ErrorBarcodeGrid.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    // Each error cell is cleared first and then filled from
                    // listWeighingErrorNotifys in order, numbered from 1. With 2 notifications and
                    // 3 cells, the third cell stays blank.
                    for (int i = 0; i < ErrorBarcodeGrid.Children.Count; i++)
                    {
                        ucErrorBarcode ub = (ucErrorBarcode)ErrorBarcodeGrid.Children[i];
                        ub.ErrorBarcodeNo = "";
                        ub.ErrorBarcode = "";
                        if (RealTimeValue.listWeighingErrorNotifys.Count > i)
                        {
                            ub.ErrorBarcodeNo = (i + 1).ToString();
                            ub.ErrorBarcode = RealTimeValue.listWeighingErrorNotifys[i].ErrorBarcode;
                        }
                        ub.BindData();
                    }
                }
                catch (Exception ex)
                {
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.DataAccess);
                }
            }));
            // Runs after both blocking UI updates have returned. GetBucketQty continues in its own
            // worker, so only the list refresh runs on the caller's thread here.
            try
            {
                GetBucketQty();
                B_MainForm.RefreshWorkOrderList();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DataAccess);
            }
        }

        /// <summary>
        /// 窗体加载时绑定料仓基本信息
        /// </summary>
        private void BindBucketsInfo()
        {
            // Reads part number and image for every bucket on a worker thread, then fills the
            // cells on the UI thread. It is run at load and after the material or factory settings
            // menus.
            System.ComponentModel.BackgroundWorker wk = new BackgroundWorker();
            wk.DoWork += (object send, DoWorkEventArgs args) =>
                {
                    try
                    {

                        // If the database is flagged as down, only the error dialog is shown and
                        // the buckets keep their current part numbers and images.
                        if (!Mtd.DatabaseConnectionOK)
                        {
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                WMsgBox wmb = new WMsgBox("ERROR", "Database connection failure");
                                wmb.ShowDialog();
                            }), null);
                        }
                        else
                        {
                            B_MainForm bm = new B_MainForm();
                            DataTable dt = bm.GetBucketsInfo();
                            DataView dv = new DataView(dt);
                            this.GBucketsArea.Dispatcher.Invoke(new Action(() =>
                            {
                                for (int i = 0; i < Buckets1.Children.Count; i++)
                                {
                                    ucBucket2 ub = (ucBucket2)Buckets1.Children[i];
                                    // Matches on the plain bucket number text, for example
                                    // BucketNo='3'. A bucket with no matching row keeps whatever
                                    // part number and image it already had.
                                    dv.RowFilter = "BucketNo='" + ub.Bucket_No + "'";
                                    if (dv.Count > 0)
                                    {
                                        ub.Bucket_PN = dv[0]["PartNo"].ToString();
                                        // The IOValue column is passed to the cell as its image
                                        // value.
                                        ub.Bucket_Img = dv[0]["IOValue"].ToString();
                                        ub.BindData();
                                    }
                                }
                                for (int i = 0; i < Buckets2.Children.Count; i++)
                                {
                                    ucBucket2 ub = (ucBucket2)Buckets2.Children[i];
                                    dv.RowFilter = "BucketNo='" + ub.Bucket_No + "'";
                                    if (dv.Count > 0)
                                    {
                                        ub.Bucket_PN = dv[0]["PartNo"].ToString();
                                        ub.Bucket_Img = dv[0]["IOValue"].ToString();
                                        ub.BindData();
                                    }
                                }
                            }));
                        }
                    }
                    catch (Exception ex)
                    {
                        // Catches failures from the query and also from the UI update, since
                        // Dispatcher.Invoke passes exceptions from the UI thread back to this
                        // worker.
                        MessageBox.Show(ex.Message);
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.BusinessProcessing);
                    }
                };
            wk.RunWorkerAsync();
        }

        /// <summary>
        /// 刷新工單計劃數據
        /// </summary>
        private void WorkOrderSechdule_Refresh()
        {
            try
            {

                if (!Mtd.DatabaseConnectionOK)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        WMsgBox wmb = new WMsgBox("ERROR", "Database connection failure");
                        wmb.ShowDialog();
                    }), null);
                }
                else
                {
                    B_MainForm bm = new B_MainForm();
                    // With WO_ListCount 6 this calls GetWorkOrderList(2, 6). k caps the rows used
                    // at 6, so extra rows in the result are ignored.
                    DataTable dt = bm.GetWorkOrderList(WO_ListCount / 2 - 1, WO_ListCount);
                    int k = dt.Rows.Count > WO_ListCount ? WO_ListCount : dt.Rows.Count;
                    GWoSchedule.Dispatcher.Invoke(new Action(() =>
                        {
                            // Blanks every row first, so rows beyond the new result count do not
                            // keep text from the previous refresh. The row colour is not reset
                            // here.
                            for (int i = 0; i < GWoSchedule.Children.Count; i++)
                            {
                                ucWoSchedule ub = (ucWoSchedule)GWoSchedule.Children[i];
                                ub.C0Text = string.Empty;
                                ub.C1Text = string.Empty;
                                ub.C2Text = string.Empty;
                                ub.C3Text = string.Empty;
                                ub.BindData();
                            }
                            int count = 0;
                            for (int i = 0; i < k; i++)
                            {
                                ucWoSchedule ub = (ucWoSchedule)GWoSchedule.Children[i];
                                // Row number shown is 1-based, following the order of the rows the
                                // query returns.
                                ub.C0Text = (i + 1).ToString();
                                ub.C1Text = dt.Rows[i]["WorkOrderNo"].ToString();
                                ub.C2Text = dt.Rows[i]["BatchNum"].ToString();
                                ub.C3Text = dt.Rows[i]["FormulaCode"].ToString();
                                // Pads the work order number and formula code to the same width.
                                // For example, "WO12345" and "F9" both become 7 characters, with
                                // "F9" followed by five spaces.
                                count = ub.C1Text.Length > ub.C3Text.Length ? ub.C1Text.Length : ub.C3Text.Length;
                                ub.C1Text = ub.C1Text.PadRight(count, ' ');
                                ub.C3Text = ub.C3Text.PadRight(count, ' ');
                                // OrderState "3", "2" and "1" choose the finished, running and
                                // waiting colours. Any other value leaves the colour the row had
                                // before.
                                switch (dt.Rows[i]["OrderState"].ToString())
                                {
                                    case "3":
                                        ub.TbColor = WoScheduleColor.Finished;
                                        break;
                                    case "2":
                                        ub.TbColor = WoScheduleColor.Running;
                                        break;
                                    case "1":
                                        ub.TbColor = WoScheduleColor.Waiting;
                                        break;

                                }
                                ub.BindData();
                            }

                        }));
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.BusinessProcessing);
            }
        }


        /// <summary>
        /// Routes menu codes to refreshes. Material and bucket changes reload both bucket info and
        /// stock, factory settings reload only bucket info, stock edits reload only stock, and a
        /// login updates which function buttons are enabled.
        /// </summary>
        private void Menu1_AfterMenuClick(string MenuCode)
        {
            switch (MenuCode)
            {
                case "MaterialAndBucket":
                    // Both calls inside only start background workers, so this invoke returns
                    // quickly even though they query the database.
                    this.GBucketsArea.Dispatcher.Invoke(new Action(() =>
                    {
                        BindBucketsInfo();
                        GetBucketQty();
                    }));
                    break;
                case "FactoryParaConf":
                    this.GBucketsArea.Dispatcher.Invoke(new Action(() =>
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
        /// Reloads the localized text of the four header controls after a language switch; MenuCode
        /// is not used.
        /// </summary>
        private void Menu1_ChangeLang(string MenuCode)
        {
            BucketHead1.BindResource();
            BucketHead2.BindResource();
            RealTimeWeighingHead.BindResource();
            WorkingOrderHead.BindResource();
        }

        /// <summary>
        /// Reads every bucket's stock on a worker thread. It marks low buckets red, turns the PC
        /// alarm on or off, writes the formatted quantities into RealTimeWeighing, and sends the
        /// whole-number quantities to Modbus when that interface is on. The worker is disposed when
        /// it completes.
        /// </summary>
        void GetBucketQty()
        {
            BackgroundWorker b = new BackgroundWorker();
            b.DoWork += (object send, DoWorkEventArgs args) =>
            {
                try
                {
                    // The cast with as yields null for anything that is not a DataSet, and that
                    // case is handled like an empty result: no colours, no quantities, and an
                    // empty dictionary sent to Modbus.
                    DataSet ds = bmb.GetBucketsQty() as DataSet;
                    Dictionary<int, int> dic = new Dictionary<int, int>();
                    if (ds != null)
                    {
                        if (ds.Tables.Count > 0)
                        {
                            // The low-stock check runs only when BucketLowGaugeValue is positive;
                            // with 0 or less the bucket colours are left unchanged.
                            if (Mtd.BucketLowGaugeValue > 0)
                            {
                                DataView dv = new DataView(ds.Tables[0]);
                                GBucketsArea.Dispatcher.Invoke(new Action(() =>
                                {
                                    bool showAlarm = false;
                                    for (int i = 0; i < Buckets1.Children.Count; i++)
                                    {
                                        ucBucket2 ub = (ucBucket2)Buckets1.Children[i];
                                        // Stock rows use a padded key, so bucket 3 is looked up as
                                        // 'NO.03'. This differs from the plain '3' used in
                                        // BindBucketsInfo.
                                        dv.RowFilter = "BucketNo='NO." + ub.Bucket_No.PadLeft(2, '0') + "'";
                                        if (dv.Count > 0)
                                        {
                                            // At or below the threshold counts as low. With a
                                            // threshold of 500, a quantity of 500 turns red and
                                            // 501 stays default. A bucket with no stock row is
                                            // also treated as low.
                                            if (decimal.Parse(dv[0]["Qty"].ToString()) <= Mtd.BucketLowGaugeValue)
                                            {
                                                ub.BucketStatusColor = BucketsColor.Red;
                                                showAlarm = true;
                                            }
                                            else
                                                ub.BucketStatusColor = BucketsColor.Default;
                                        }
                                        else
                                        {
                                            ub.BucketStatusColor = BucketsColor.Red;
                                            showAlarm = true;
                                        }
                                    }
                                    for (int i = 0; i < Buckets2.Children.Count; i++)
                                    {
                                        ucBucket2 ub = (ucBucket2)Buckets2.Children[i];
                                        dv.RowFilter = "BucketNo='NO." + ub.Bucket_No.PadLeft(2, '0') + "'";
                                        if (dv.Count > 0)
                                        {
                                            if (decimal.Parse(dv[0]["Qty"].ToString()) <= Mtd.BucketLowGaugeValue)
                                            {
                                                ub.BucketStatusColor = BucketsColor.Red;
                                                showAlarm = true;
                                            }
                                            else
                                                ub.BucketStatusColor = BucketsColor.Default;
                                        }
                                        else
                                        {
                                            ub.BucketStatusColor = BucketsColor.Red;
                                            showAlarm = true;
                                        }
                                    }

                                    // The alarm is changed only on a transition: it is turned on
                                    // when some bucket is low and PCAlarm is off, and off when
                                    // none is low and PCAlarm is on. Each call to the scale runs
                                    // on its own worker so the UI thread does not wait for it.
                                    if (showAlarm)
                                    {
                                        if (!RealTimeValue.MachineAlarm.PCAlarm)
                                        {
                                            if (ms != null)
                                            {
                                                BackgroundWorker wk = new BackgroundWorker();
                                                wk.DoWork += (object send1, DoWorkEventArgs args1) =>
                                                {
                                                    ms.PCAlarmON();
                                                };
                                                wk.RunWorkerAsync();

                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (RealTimeValue.MachineAlarm.PCAlarm)
                                        {
                                            if (ms != null)
                                            {
                                                BackgroundWorker wk = new BackgroundWorker();
                                                wk.DoWork += (object send1, DoWorkEventArgs args1) =>
                                                {
                                                    ms.PCAlarmOFF();
                                                };
                                                wk.RunWorkerAsync();
                                            }
                                        }
                                    }
                                }));
                            }
                            // Handles only buckets NO.01 to NO.20; any other BucketNo is skipped.
                            // Quantities are shown rounded with group separators, so 1234.6 shows
                            // as "1,235", while the Modbus value is truncated to 1234.
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                switch (dr["BucketNo"].ToString())
                                {
                                    case "NO.01":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_1 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        // Dictionary.Add throws on a repeated key, so a second row
                                        // for the same bucket ends the loop. Control then jumps to
                                        // the catch, and Modbus is not updated on that run.
                                        dic.Add(1, (int)(double.Parse(dr["Qty"].ToString())));
                                        break;
                                    case "NO.02":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_2 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        dic.Add(2, (int)(double.Parse(dr["Qty"].ToString())));
                                        break;
                                    case "NO.03":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_3 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        dic.Add(3, (int)(double.Parse(dr["Qty"].ToString())));
                                        break;
                                    case "NO.04":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_4 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        dic.Add(4, (int)(double.Parse(dr["Qty"].ToString())));
                                        break;
                                    case "NO.05":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_5 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        dic.Add(5, (int)(double.Parse(dr["Qty"].ToString())));
                                        break;
                                    case "NO.06":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_6 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        dic.Add(6, (int)(double.Parse(dr["Qty"].ToString())));
                                        break;
                                    case "NO.07":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_7 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        dic.Add(7, (int)(double.Parse(dr["Qty"].ToString())));
                                        break;
                                    case "NO.08":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_8 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        dic.Add(8, (int)(double.Parse(dr["Qty"].ToString())));
                                        break;
                                    case "NO.09":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_9 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        dic.Add(9, (int)(double.Parse(dr["Qty"].ToString())));
                                        break;
                                    case "NO.10":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_10 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        dic.Add(10, (int)(double.Parse(dr["Qty"].ToString())));
                                        break;
                                    case "NO.11":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_11 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        dic.Add(11, (int)(double.Parse(dr["Qty"].ToString())));
                                        break;
                                    case "NO.12":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_12 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        dic.Add(12, (int)(double.Parse(dr["Qty"].ToString())));
                                        break;
                                    case "NO.13":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_13 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        dic.Add(13, (int)(double.Parse(dr["Qty"].ToString())));
                                        break;
                                    case "NO.14":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_14 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        dic.Add(14, (int)(double.Parse(dr["Qty"].ToString())));
                                        break;
                                    case "NO.15":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_15 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        dic.Add(15, (int)(double.Parse(dr["Qty"].ToString())));
                                        break;
                                    case "NO.16":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_16 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        dic.Add(16, (int)(double.Parse(dr["Qty"].ToString())));
                                        break;
                                    case "NO.17":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_17 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        dic.Add(17, (int)(double.Parse(dr["Qty"].ToString())));
                                        break;
                                    case "NO.18":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_18 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        dic.Add(18, (int)(double.Parse(dr["Qty"].ToString())));
                                        break;
                                    case "NO.19":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_19 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        dic.Add(19, (int)(double.Parse(dr["Qty"].ToString())));
                                        break;
                                    case "NO.20":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_20 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        dic.Add(20, (int)(double.Parse(dr["Qty"].ToString())));
                                        break;
                                    default:
                                        break;
                                }

                            }
                        }
                    }
                    // Sends the collected quantities even when the dictionary is empty, as long as
                    // no exception occurred before this point.
                    if (Mtd.UseModbusInterface)
                        ModbusServer.SetBucketQty(dic);
                }
                catch (Exception ex)
                {
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.DataAccess);
                }
            };
            b.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) =>
            {
                b.Dispose();
            };
            b.RunWorkerAsync();
        }

        /// <summary>
        /// Handles the function buttons. AM toggles the scale between automatic and manual, and
        /// RESET resets the scale only after the user confirms. SWITCH and END change the current
        /// work order's batch state after their checks and a confirmation.
        /// </summary>
        private void FunBtn_FuntionButtonClick(object obj)
        {
            try
            {
                switch ((UserControls.ucFuncButton2.FunctionType)obj)
                {
                    case UserControls.ucFuncButton2.FunctionType.AM:
                        if (ms != null)
                        {
                            ms.AutoManualMode();
                        }
                        break;
                    case UserControls.ucFuncButton2.FunctionType.RESET:
                        if (MessageBox.Show(Application.Current.FindResource("A0048").ToString() + "?", Application.Current.FindResource("A0049").ToString(), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            if (ms != null)
                            {
                                ms.PCRest();
                            }
                        }
                        else
                        {
                            return;
                        }
                        break;
                    case UserControls.ucFuncButton2.FunctionType.SWITCH:


                        // SWITCH first asks B_MainForm whether the order queue may be jumped now,
                        // then requires a current work order before asking the user to confirm.
                        B_MainForm bm = new B_MainForm();
                        if (!bm.CanJumpOrderQueue())
                        {
                            new WMsgBox("ALARM", Application.Current.FindResource("A0044").ToString()).ShowDialog();
                            return;
                        }
                        //变更当前工单的当前批号
                        string WorkOrderNo = RealTimeValue.CurrentWorkOrderNo;
                        int Batch = RealTimeValue.CurrentBatch;
                        if (string.IsNullOrEmpty(WorkOrderNo))
                        {
                            new WMsgBox("ALARM", Application.Current.FindResource("A0045").ToString()).ShowDialog();
                            return;
                        }

                        if (MessageBox.Show(Application.Current.FindResource("A0046").ToString() + "?", "", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                            return;

                        // The false flag marks this as a switch rather than an end. Only on
                        // success is the jump state recorded, the schedule reloaded and the
                        // confirmation message shown.
                        bool b = RealTimeValue.UpdateWorkOrderBatch(WorkOrderNo, Batch, false);
                        if (b)
                        {
                            bm.UpdateJumpState(WorkOrderNo);

                            WorkOrderSechdule_Refresh();
                            new WMsgBox("Message", Application.Current.FindResource("A0047").ToString()).ShowDialog();
                        }
                        break;
                    case UserControls.ucFuncButton2.FunctionType.END:
                        // END uses the same work order and confirmation checks as SWITCH but skips
                        // the queue-jump check.
                        string WorkOrderNo1 = RealTimeValue.CurrentWorkOrderNo;
                        int Batch1 = RealTimeValue.CurrentBatch;
                        if (string.IsNullOrEmpty(WorkOrderNo1))
                        {
                            new WMsgBox("ALARM", Application.Current.FindResource("A0045").ToString()).ShowDialog();
                            return;
                        }

                        if (MessageBox.Show(Application.Current.FindResource("A0046").ToString() + "?", "", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                            return;

                        // The true flag marks the end of the work order. On success the order's
                        // target batch count is set to the current batch, which cuts the remaining
                        // batches, and the schedule is reloaded.
                        bool b1 = RealTimeValue.UpdateWorkOrderBatch(WorkOrderNo1, Batch1, true);
                        if (b1)
                        {
                            WorkOrderModel wom = new WorkOrderModel();
                            wom.WorkOrderNo = WorkOrderNo1;
                            wom.TargetBatchNum = Batch1;
                            new B_WorkOrder().UpdateWorkOrder(wom);

                            WorkOrderSechdule_Refresh();
                            new WMsgBox("Message", Application.Current.FindResource("A0047").ToString()).ShowDialog();
                        }

                        break;

                }



            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DataAccess);
            }
        }

        /// <summary>
        /// Closing is refused while the scale is in any state other than IDLE. In IDLE it needs a
        /// Yes answer, and only then is the scale told it is being unloaded. With no scale created,
        /// the window closes without asking.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (ms != null)
            {
                if (ms.MState != StateMachine.IDLE)
                {
                    MessageBox.Show(Application.Current.FindResource("A0050").ToString());
                    e.Cancel = true;
                }
                else
                {
                    MessageBoxResult result = MessageBox.Show(Application.Current.FindResource("A0051").ToString() + "?", Application.Current.FindResource("A0049").ToString(), MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (result != MessageBoxResult.Yes)
                    {
                        e.Cancel = true;
                    }
                    else
                        ms.UserControlUnloaded();
                }
            }
        }

        /// <summary>
        /// Shuts down the whole application when this window unloads. The process ending is what
        /// stops the endless clock and polling tasks, since pool threads are background threads.
        /// </summary>
        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            App.Current.Shutdown();
        }

        /// <summary>
        /// Dispatches on the command's Text. F8 opens manual barcode entry only in fool-proofing
        /// mode, and the entered barcode is passed to the scanner's QueryBarcode.
        /// </summary>
        private void SomeCommandAction(object sender, ExecutedRoutedEventArgs e)
        {
            switch (((RoutedUICommand)e.Command).Text)
            {
                case "F8":
                    if (bs != null)
                    {
                        ManualBarcode mb = new ManualBarcode();
                        mb.manualBarcodeComplete += bs.QueryBarcode;
                        mb.ShowDialog();
                    }
                    break;
            }
        }

        /// <summary>
        /// Creates the permission API, registers deleg1 as both the authorization-check and
        /// authorization-init callback, and loads the menu before logging in. Menu M007 is shown
        /// only with fool-proofing and M041 only without it. This uses Mtd.FoolProofing, not the
        /// app setting read in Window_Loaded.
        /// </summary>
        private void WindowRendered(object sender, EventArgs e)
        {
            try
            {
                bu = new B_Api();
                bu.SetFormAuthCheckDelegentEvent(deleg1);
                bu.SetFormAuthInitDelegentEvent(deleg1);
                Menu1.MenuLoad();
                bu.Login();
                MenuItem mi = bu.GetMenu("M007");
                if (mi != null)
                {
                    mi.Visibility = Mtd.FoolProofing == false ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
                }
                mi = bu.GetMenu("M041");
                if (mi != null)
                {
                    mi.Visibility = Mtd.FoolProofing == false ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Ignores p. It enables the Reset, Switch and Finish buttons only when menu M037's
        /// permissions contain the matching AuthNo after trimming; any other user has all three
        /// disabled.
        /// </summary>
        void deleg1(string[] p)
        {
            try
            {
                var pListAuth = bu.GetAuthByMenuNo("M037");
                bool visible = false;
                foreach (var auth in pListAuth)
                {
                    //重新生產 Reset
                    if (auth.AuthNo.Trim() == "Reset")
                    {
                        visible = true;
                        break;
                    }
                }
                this.FunBtn.ImgReset.IsEnabled = visible;

                visible = false;
                foreach (var auth in pListAuth)
                {
                    //跳單操作 Switch
                    if (auth.AuthNo.Trim() == "Switch")
                    {
                        visible = true;
                        break;
                    }
                }
                this.FunBtn.ImgChaDan.IsEnabled = visible;
                visible = false;
                foreach (var auth in pListAuth)
                {
                    if (auth.AuthNo.Trim() == "Finish")
                    {
                        visible = true;
                        break;
                    }
                }
                this.FunBtn.ImgEnd.IsEnabled = visible;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Passes menu clicks and their permission list on to the base window's handler unchanged.
        /// </summary>
        private void MenuClickEvent(string pMenuNo, List<UserAuthority.Model.AuthModel> pListAuth)
        {
            OnMenuClickEvent(pMenuNo, pListAuth);
        }

        /// <summary>
        /// Forwards the base window's language change to the menu control.
        /// </summary>
        protected override void OnChangeLanguage(string LanguageCode)
        {
            this.Menu1._changeLanguage(LanguageCode);
        }
        /// <summary>
        /// Sends menu clicks reported through the base window to the same code-based routing as
        /// Menu1_AfterMenuClick.
        /// </summary>
        protected override void OnMenuAfterMenuClick(string MenuCode)
        {
            this.Menu1_AfterMenuClick(MenuCode);
        }
    }
}
