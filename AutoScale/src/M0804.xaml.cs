/*
 * Runs the main window of a multi-bucket weighing station. The constructor binds the live-value
 * panels to shared RealTimeValue objects. Window_Loaded lays out the bucket, scale and schedule
 * controls, starts a clock task, loads work orders and bucket data on background threads, and
 * creates the MicroScale control whose events drive later refreshes. Each refresh method queries
 * the database off the UI thread and applies control changes through Dispatcher.Invoke.
 * GetBucketQty also switches the MicroScale PC alarm when a bucket runs low. Closing needs the
 * MicroScale state to be IDLE and the user to confirm, and unloading shuts down the whole
 * application.
 */
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.PropertyUI;
using AutoScale.Business.StationUI;
using AutoScale.Forms;
using AutoScale.UserControls;
using Common;
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace AutoScale
{
    /// <summary>
    /// M0804.xaml 的交互逻辑
    /// </summary>
    public partial class M0804 : Window
    {
        public M0804()
        {
            InitializeComponent();
            // These bindings must follow InitializeComponent, because the named elements exist
            // only after it runs. Several panels share RealTimeWeighing, so property changes made
            // by GetBucketQty on a worker thread reach all of them through binding.
            RealTimeGrid.DataContext = RealTimeValue.RealTimeWeighing;
            ErrorMsg.DataContext = RealTimeValue.MachineAlarm;
            Barcode.DataContext = RealTimeValue.RealTimeWeighing;
            GBucketsArea.DataContext = RealTimeValue.RealTimeWeighing;
            FunBtn.DataContext = RealTimeValue.AutoManualNotify;
        }

        /// <summary>
        /// One instance serves every GetBucketQty call. Overlapping background workers therefore
        /// share it when GetBucketQty is triggered again before an earlier query has finished.
        /// </summary>
        private AutoScale.BLL.Forms.B_MaterialAndBucket bmb = new AutoScale.BLL.Forms.B_MaterialAndBucket();
        /// <summary>
        /// This runs as a field initializer, before the constructor body, so
        /// LoadDeviceXml.listDeviceServices must already be filled when the window is created.
        /// FirstOrDefault leaves ds null when no entry has the name "MMicroScale01".
        /// </summary>
        Business.Common.SystemClass.DeviceService ds = LoadDeviceXml.listDeviceServices.Where(g => g.Name == "MMicroScale01").FirstOrDefault();
        /// <summary>
        /// Runs once when the window loads. The order matters: controls are styled first, then the
        /// background tasks and event subscriptions start, and the MicroScale control is created
        /// last. One outer try wraps everything, so an exception at any step skips all later steps,
        /// including creation of ms.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                BucketHead1.TbStyle = AutoScale.UserControls.uc.UserControlStyles.LeftUpCorner;
                BucketHead2.TbStyle = AutoScale.UserControls.uc.UserControlStyles.LeftDownCorner;

                // Bucket_No is the key that both refresh methods filter on. BindBucketsInfo
                // compares it directly with the BucketNo column. GetBucketQty pads it to two
                // digits and prefixes "NO.", so "1" becomes "NO.01". Bucket_Img "1" is only an
                // initial value until BindBucketsInfo replaces it with IOValue.
                Bucket1.Bucket_No = "1";
                Bucket1.TbStyle = AutoScale.UserControls.uc.UserControlStyles.UpSide;
                Bucket1.Bucket_Img = "1";

                Bucket3.Bucket_No = "3";
                Bucket3.TbStyle = AutoScale.UserControls.uc.UserControlStyles.UpSide;
                Bucket3.Bucket_Img = "1";

                Bucket5.Bucket_No = "5";
                Bucket5.TbStyle = AutoScale.UserControls.uc.UserControlStyles.UpSide;
                Bucket5.Bucket_Img = "1";

                Bucket7.Bucket_No = "7";
                Bucket7.TbStyle = AutoScale.UserControls.uc.UserControlStyles.UpSide;
                Bucket7.Bucket_Img = "1";

                Bucket2.Bucket_No = "2";
                Bucket2.TbStyle = AutoScale.UserControls.uc.UserControlStyles.DownSide;
                Bucket2.Bucket_Img = "1";

                Bucket4.Bucket_No = "4";
                Bucket4.TbStyle = AutoScale.UserControls.uc.UserControlStyles.DownSide;
                Bucket4.Bucket_Img = "1";

                Bucket6.Bucket_No = "6";
                Bucket6.TbStyle = AutoScale.UserControls.uc.UserControlStyles.DownSide;
                Bucket6.Bucket_Img = "1";

                Bucket8.Bucket_No = "8";
                Bucket8.TbStyle = AutoScale.UserControls.uc.UserControlStyles.DownSide;
                Bucket8.Bucket_Img = "1";

                Scale01.TbStyle = AutoScale.UserControls.uc.UserControlStyles.NoCorner;
                Scale02.TbStyle = AutoScale.UserControls.uc.UserControlStyles.NoCorner;
                Scale03.TbStyle = AutoScale.UserControls.uc.UserControlStyles.NoCorner;
                Scale04.TbStyle = AutoScale.UserControls.uc.UserControlStyles.NoCorner;

                WorkOrder01.TbStyle = AutoScale.UserControls.uc.UserControlStyles.NoCorner;
                WorkOrder02.TbStyle = AutoScale.UserControls.uc.UserControlStyles.NoCorner;
                WorkOrder03.TbStyle = AutoScale.UserControls.uc.UserControlStyles.NoCorner;
                WorkOrder04.TbStyle = AutoScale.UserControls.uc.UserControlStyles.NoCorner;

                ErrorMsg.FontColor = AutoScale.UserControls.uc.CellFontColor.Red;

                WoSchedule1.TbColor = UserControls.uc.WoScheduleColor.Finished;
                WoSchedule2.TbColor = UserControls.uc.WoScheduleColor.Finished;
                WoSchedule3.TbColor = UserControls.uc.WoScheduleColor.Running;
                WoSchedule4.TbColor = UserControls.uc.WoScheduleColor.Waiting;
                WoSchedule5.TbColor = UserControls.uc.WoScheduleColor.Waiting;
                WoSchedule6.TbColor = UserControls.uc.WoScheduleColor.Waiting;
                WoSchedule6.TbStyle = AutoScale.UserControls.uc.UserControlStyles.DownSide;

                ErrorBarcode1.TbStyle = AutoScale.UserControls.uc.UserControlStyles.UpSide;
                ErrorBarcode2.TbStyle = AutoScale.UserControls.uc.UserControlStyles.NoCornerCenter;
                ErrorBarcode3.TbStyle = AutoScale.UserControls.uc.UserControlStyles.DownSide;
                // The machine id is shown with a leading "#", so id 3 appears as "#3".
                LineNo.Text = "#" + Mtd.MachineID;

                Menu1.MenuLoad();

                // The same status refresh runs again after a UserLogin menu click, so the button
                // state follows the logged-in user.
                FunBtn.SetButtonStatus();

                #region
                ///系统时钟
                Task tk = new Task(() =>
                {
                    // The loop has no exit condition, so it runs for the life of the process.
                    // Dispatcher.Invoke is synchronous, so each one-second tick first waits for
                    // the UI thread to apply the date and time.
                    while (true)
                    {
                        GridTime.Dispatcher.Invoke(new Action(() =>
                        {
                            DateTime _now = DateTime.Now;
                            EquipDate.Text = _now.ToString("yyyy/MM/dd");
                            EquipTime.Text = _now.ToString("HH:mm:ss");
                        }));
                        System.Threading.Thread.Sleep(1000);
                    }
                });
                tk.Start();
                #endregion

                //自动配方下发刷新生产排程
                AutoScale.BLL.B_MainForm.RefreshWorkOrder += new BLL.B_MainForm.ParamEventArgs(() =>
                {
                    // WorkOrderSechdule_Refresh marshals its own control updates. It can therefore
                    // run on whatever thread raises the static RefreshWorkOrder event.
                    WorkOrderSechdule_Refresh();
                });
                // The first schedule and bucket load runs off the UI thread. When the database is
                // unreachable, the error box is shown on the UI thread and both loads are skipped.
                // The two methods also check the connection themselves, because they are called
                // from other places too.
                Task tk_bind = new Task(() =>
                {
                    if (!Mtd.DatabaseConnectionOK)
                    {
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            WMsgBox ms = new WMsgBox("ERROR", "Database connection failure");
                            ms.ShowDialog();
                        }));
                        return;
                    }
                    WorkOrderSechdule_Refresh();
                    BindBucketsInfo();
                 });
                tk_bind.Start();

                // This call starts its own BackgroundWorker and returns at once. Bucket quantities
                // can therefore arrive before or after the tk_bind load finishes.
                GetBucketQty();

                #region 防呆
                // The FoolProofing key must exist. If it is missing, ToString throws, the outer
                // catch logs the exception, and everything below is skipped, so ms stays null.
                // Only the exact value "Y" turns the mode on.
                if (System.Configuration.ConfigurationManager.AppSettings["FoolProofing"].ToString() == "Y")
                {
                    // bs is created only in this mode. The F8 handler checks bs for null, so
                    // manual barcode entry works only when FoolProofing is "Y". Each feed
                    // completed by the scan control triggers a new quantity query.
                    bs = new ucBarcodeScan();
                    bs.AfterFeedinTanks += new ucBarcodeScan.FeedinTanks(() =>
                    {
                        GetBucketQty();
                    });
                    ///给画面上加上各一层
                    PLCStateGrid.Children.Add(bs);
                    // The scan layer is added to PLCStateGrid collapsed. It takes no space and
                    // stays hidden until something changes its Visibility.
                    bs.Visibility = Visibility.Collapsed;
                    // The cast requires every child of Buckets1 and Buckets2 to be a ucBucket. Any
                    // other element type throws, and the exception ends setup in the outer catch.
                    for (int i = 0; i < Buckets1.Children.Count; i++)
                    {
                        ucBucket _bucket = (ucBucket)Buckets1.Children[i];
                        _bucket.ShowBucketLock = true;
                    }
                    for (int i = 0; i < Buckets2.Children.Count; i++)
                    {
                        ucBucket _bucket = (ucBucket)Buckets2.Children[i];
                        _bucket.ShowBucketLock = true;
                    }
                }
                #endregion
                ///微设备信息
                {
                    // The margin and manualRefresh handler belong to this instance. QueueChange
                    // and BatchComplete are static events on MicroScale, so they are subscribed
                    // through the type.
                    ms = new MicroScale();
                    ms.Margin = new Thickness(10);
                    ms.manualRefresh += ms_manualRefresh;
                    MicroScale.QueueChange += MicroScale_QueueChange;

                    ///MES交互

                    if (Mtd.MESExist)
                    {
                        // Each batch completion creates a new BatchCompleteReporter and passes it
                        // the work order number and batch. No reporter is reused between batches.
                        MicroScale.BatchComplete += (WorkOrderNo, Batch) =>
                        {
                            BatchCompleteReporter c1 = new BatchCompleteReporter();
                            c1.MicroScale_BatchComplete(WorkOrderNo, Batch);
                        };

                        // When the message type is Refresh, the schedule is refreshed. Every other
                        // message type is ignored.
                        dr = new TcpTxRx.DR();
                        dr.GetMessage += (TcpTxRx.Function.MessageType mt) =>
                        {
                            if (mt == TcpTxRx.Function.MessageType.Refresh)
                                WorkOrderSechdule_Refresh();
                            };
                        // Polls the schedule every 15 seconds. The first poll runs 15 seconds
                        // after load, because the sleep comes before the refresh. The loop never
                        // ends, so it also runs for the life of the process.
                        Task t_mp = new Task(() =>
                        {
                            while (true)
                            {
                                Thread.Sleep(15 * 1000);
                                WorkOrderSechdule_Refresh();
                            }
                        });
                        t_mp.Start();
                    }

                    // ms is added after bs when FoolProofing is on, so it comes later in
                    // PLCStateGrid.Children.
                    PLCStateGrid.Children.Add(ms);
                }
            }
            catch (Exception ex)
            {
                // Setup failures are only logged locally. The window stays open in whatever
                // partial state the failed step left it.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.LOCAL);
            }
        }
        /// <summary>
        /// Null unless FoolProofing is "Y". It is also null when Window_Loaded fails before
        /// reaching that block.
        /// </summary>
        ucBarcodeScan bs;
        /// <summary>
        /// Null until Window_Loaded reaches the MicroScale block. Every use outside Window_Loaded
        /// checks it for null first.
        /// </summary>
        MicroScale ms;
        /// <summary>
        /// Handles manual refresh requests from the MicroScale control by re-querying bucket
        /// quantities. The argument is not read.
        /// </summary>
        void ms_manualRefresh(object obj)
        {
            try
            {
                GetBucketQty();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.LOCAL);
            }
        }
        /// <summary>
        /// Set only when Mtd.MESExist is true; otherwise it stays null.
        /// </summary>
        TcpTxRx.DR dr;
        /// <summary>
        /// Runs whenever the MicroScale queue changes, on the thread that raises the event. It
        /// works in three stages: redraw the queue panel, redraw the error-barcode panel, then
        /// re-query bucket quantities and the work order list. Each stage has its own try, so a
        /// failure in one stage does not skip the others.
        /// </summary>
        void MicroScale_QueueChange()
        {
            #region 做预排程处理
            QueueGrid.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    // Slots are filled from the end of the queue backwards: slot i shows element
                    // Count-1-i. With 3 queued jobs, slots 0, 1 and 2 show elements 2, 1 and 0.
                    // Slot 3 gets index -1 and is cleared.
                    for (int i = 0; i < QueueGrid.Children.Count; i++)
                    {
                        // The queue is read with ElementAt, which works for non-indexed
                        // collections. The same element is looked up again for each field below.
                        int index = MicroScale.qScaleSchedulingModels.Count - 1 - i;
                        ucWorkingOrder _workOrder = (ucWorkingOrder)QueueGrid.Children[i];
                        if (index < 0)
                        {
                            _workOrder.R0Text = "";
                            _workOrder.R1Text = "";
                            _workOrder.R2Text = "";
                            _workOrder.R3Text = "";
                            _workOrder.bindData();
                            continue;
                        }

                        _workOrder.R0Text = MicroScale.qScaleSchedulingModels.ElementAt(index).WorkOrderNo;

                        _workOrder.R1Text = MicroScale.qScaleSchedulingModels.ElementAt(index).CurrentBatch.ToString();

                        // R1 turns red when the job has any alarm of type 2 or 3. A job with no
                        // alarm list, or with alarms of other types only, gets the fixed RGB
                        // colour instead.
                        if (MicroScale.qScaleSchedulingModels.ElementAt(index).listAlarmInformationModels != null)
                        {
                            if ((from at in MicroScale.qScaleSchedulingModels.ElementAt(index).listAlarmInformationModels
                                 where at.AlarmType == 2 || at.AlarmType == 3
                                 select at).Count() > 0)
                            {
                                _workOrder.R1Foreground = System.Windows.Media.Colors.Red;
                            }
                            else
                            {
                                _workOrder.R1Foreground = System.Windows.Media.Color.FromRgb(18, 250, 177);
                            }
                        }
                        else
                        {
                            _workOrder.R1Foreground = System.Windows.Media.Color.FromRgb(18, 250, 177);
                        }

                        // Only a job that is weighing shows set-point and actual totals. Jobs that
                        // are waiting show "0" in both columns.
                        if (MicroScale.qScaleSchedulingModels.ElementAt(index).isWeighing)
                        {
                            // The slot number, not the queue index, sets how many channels are
                            // counted: channels up to 2*i+2. Slot 0 sums channels 1-2, slot 1 sums
                            // 1-4 and slot 3 sums 1-8. SetValue is multiplied by 1000 and passed
                            // through ToString and double.Parse, so two lines with SetValue 0.5
                            // and 0.25 in slot 0 give "750". A null formula list gives "0".
                            _workOrder.R2Text = MicroScale.qScaleSchedulingModels.ElementAt(index).listFormulaModels == null ? "0" : (MicroScale.qScaleSchedulingModels.ElementAt(index).listFormulaModels.Where(cs => cs.ChannelNo_Sort <= 2 * i + 2).Sum(st => double.Parse((st.SetValue * 1000).ToString()))).ToString();
                            // Uses the same channel limit as R2Text, but WeighingValue is summed
                            // without the factor of 1000. Slot 0 with weights 500 and 240
                            // therefore shows "740".
                            _workOrder.R3Text = MicroScale.qScaleSchedulingModels.ElementAt(index).listFormulaModels != null ? (MicroScale.qScaleSchedulingModels.ElementAt(index).listFormulaModels.Where(cs => cs.ChannelNo_Sort <= 2 * i + 2).Sum(wt => wt.WeighingValue)).ToString() : "0";
                        }
                        else
                        {
                            _workOrder.R2Text = "0";
                            _workOrder.R3Text = "0";
                        }

                        _workOrder.bindData();
                    }
                }
                catch (Exception ex)
                {
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.LOCAL);
                }
            }));
            #endregion
            #region
            // Every slot is blanked first, then slot i receives the i-th weighing error with the
            // label i+1. With two errors and three slots, the slots show "1" and "2" and the third
            // stays empty. Errors beyond the slot count are not shown.
            ErrorBarcodeGrid.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    for (int i = 0; i < ErrorBarcodeGrid.Children.Count; i++)
                    {
                        ucErrorBarcode _errorbarcode = (ucErrorBarcode)ErrorBarcodeGrid.Children[i];

                        _errorbarcode.ErrorBarcodeNo = "";
                        _errorbarcode.ErrorBarcode = "";

                        if (RealTimeValue.listWeighingErrorNotifys.Count > i)
                        {
                            _errorbarcode.ErrorBarcodeNo = (i + 1).ToString();
                            _errorbarcode.ErrorBarcode = RealTimeValue.listWeighingErrorNotifys[i].ErrorBarcode;
                        }

                        _errorbarcode.BindData();
                    }
                }
                catch (Exception ex)
                {
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.LOCAL);
                }
            }));
            #endregion
            // This runs on the raising thread after both UI stages have finished, because
            // Dispatcher.Invoke waits for them. RefreshWorkOrderList is a static call on
            // B_MainForm.
            try
            {
                GetBucketQty();

                BLL.B_MainForm.RefreshWorkOrderList();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.LOCAL);
            }
        }

        /// <summary>
        /// Loads part numbers and image states for every bucket control. From tk_bind, the query
        /// runs off the UI thread and only the control updates are marshalled. From the menu
        /// handler, the whole method already runs on the UI thread, so the inner Invoke runs inline
        /// and the query blocks the UI.
        /// </summary>
        private void BindBucketsInfo()
        {
            try
            {
                if (!Mtd.DatabaseConnectionOK)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        WMsgBox ms = new WMsgBox("ERROR", "Database connection failure");
                        ms.ShowDialog();
                    }));
                    return;
                }
                AutoScale.BLL.B_MainForm bmf = new BLL.B_MainForm();
                DataTable dtBuckets = bmf.GetBucketsInfo();
                DataView dv = new DataView(dtBuckets);
                GBucketsArea.Dispatcher.Invoke(new Action(() =>
                {
                    int i = 0;
                    #region 料桶显示
                    for (i = 0; i < Buckets1.Children.Count; i++)
                    {
                        ucBucket _bucket = (ucBucket)Buckets1.Children[i];
                        // The filter compares BucketNo with the raw Bucket_No, such as "3", not
                        // with the "NO.03" form used by GetBucketQty. A bucket with no matching
                        // row keeps its current part number and image.
                        dv.RowFilter = "BucketNo='" + _bucket.Bucket_No + "'";
                        if (dv.Count > 0)
                        {
                            _bucket.Bucket_PN = dv[0]["PartNo"].ToString();
                            // IOValue replaces the initial Bucket_Img of "1" that Window_Loaded
                            // set.
                            _bucket.Bucket_Img = dv[0]["IOValue"].ToString();
                            _bucket.BindData();
                        }
                    }
                    for (i = 0; i < Buckets2.Children.Count; i++)
                    {
                        ucBucket _bucket = (ucBucket)Buckets2.Children[i];
                        dv.RowFilter = "BucketNo='" + _bucket.Bucket_No + "'";
                        if (dv.Count > 0)
                        {
                            _bucket.Bucket_PN = dv[0]["PartNo"].ToString();
                            _bucket.Bucket_Img = dv[0]["IOValue"].ToString();
                            _bucket.BindData();
                        }
                    }
                    #endregion
                }));
            }
            catch (Exception ex)
            {
                // Unlike the other refresh methods, this one shows the failure text to the user
                // and logs it remotely.
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.REMOTE);
            }
        }
        /// <summary>
        /// Redraws the production schedule panel. It is called from tk_bind, the 15-second MES
        /// poll, the RefreshWorkOrder event and DR Refresh messages, so it can run on several
        /// threads. Each call makes its own B_MainForm and queries afresh.
        /// </summary>
        private void WorkOrderSechdule_Refresh()
        {
            try
            {
                if (!Mtd.DatabaseConnectionOK)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        WMsgBox ms = new WMsgBox("ERROR", "Database connection failure");
                        ms.ShowDialog();
                    }));
                    return;
                }
                BLL.B_MainForm bmf = new BLL.B_MainForm();
                DataTable dt = bmf.GetWorkOrderList();

                // At most six orders are drawn. With 9 rows k is 6; with 4 rows k is 4, and the
                // remaining rows stay blank after the clearing pass. The loop indexes
                // GWoSchedule.Children directly, so that panel needs at least k children.
                int k = dt.Rows.Count > 6 ? 6 : dt.Rows.Count;
                GWoSchedule.Dispatcher.Invoke(new Action(() =>
                {
                    int i = 0;
                    #region 排程
                    try
                    {
                        // The clearing pass blanks rows left over from a longer earlier list.
                        // TbColor is not reset, so a blank row keeps its last colour.
                        for (i = 0; i < GWoSchedule.Children.Count; i++)
                        {
                            ucWoSchedule _woSchedule = (ucWoSchedule)GWoSchedule.Children[i];

                            _woSchedule.C0Text = string.Empty;
                            _woSchedule.C1Text = string.Empty;
                            _woSchedule.C2Text = string.Empty;
                            _woSchedule.C3Text = string.Empty;

                            _woSchedule.BindData();
                        }
                        // max_count is recomputed for every row, so the padding is per row and not
                        // shared across the panel.
                        int max_count = 0;
                        i = 0;
                        while (i < k)
                        {                            
                            ucWoSchedule _woSchedule = (ucWoSchedule)GWoSchedule.Children[i];

                            _woSchedule.C0Text = (i + 1).ToString();
                            _woSchedule.C1Text = dt.Rows[i]["WorkOrderNo"].ToString();
                            _woSchedule.C2Text = dt.Rows[i]["BatchNum"].ToString();
                            _woSchedule.C3Text = dt.Rows[i]["FormulaCode"].ToString();
                            //处理长度
                            
                            
                            max_count=(_woSchedule.C1Text.Length>_woSchedule.C3Text.Length)?_woSchedule.C1Text.Length:_woSchedule.C3Text.Length;
                            // The shorter of the work order number and the formula code is padded
                            // to the length of the longer one. "WO1234" and "F1" give "F1"
                            // followed by four spaces, so both columns have the same width on that
                            // row.
                            _woSchedule.C1Text = _woSchedule.C1Text.PadRight(max_count, ' ');
                            _woSchedule.C3Text = _woSchedule.C3Text.PadRight(max_count, ' ');
                            //状态
                            switch (dt.Rows[i]["OrderState"].ToString())
                            {
                                // OrderState 3 maps to Finished, 2 to Running and 1 to Waiting.
                                // Any other value leaves the row's colour as it was.
                                case "3":
                                    _woSchedule.TbColor = UserControls.uc.WoScheduleColor.Finished;
                                    break;
                                case "2":
                                    _woSchedule.TbColor = UserControls.uc.WoScheduleColor.Running;
                                    break;
                                case "1":
                                    _woSchedule.TbColor = UserControls.uc.WoScheduleColor.Waiting;
                                    break;
                            }

                            _woSchedule.BindData();
                            i++;
                            
                        }                        
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.REMOTE);
                    }
                    #endregion
                }));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.REMOTE);
            }
        }

        /// <summary>
        /// MaterialAndBucket and FactoryParaConf reload bucket info synchronously on the UI thread.
        /// BucketStock starts a background quantity query, and UserLogin refreshes the function
        /// buttons. Other menu codes are ignored.
        /// </summary>
        private void Menu1_AfterMenuClick(string MenuCode)
        {
            switch (MenuCode)
            {
                case "MaterialAndBucket":
                    GBucketsArea.Dispatcher.Invoke(new Action(() =>
                    {
                        BindBucketsInfo();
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
        /// Reloads the header resources so the bucket, real-time and work-order headers follow the
        /// newly chosen language.
        /// </summary>
        private void Menu1_ChangeLang(string MenuCode)
        {
            BucketHead1.BindResource();
            BucketHead2.BindResource();
            RealTimeWeighingHead.BindResource();
            WorkingOrderHead.BindResource();
        }

        /// <summary>
        /// 查询料桶剩余数量
        /// </summary>
        private void GetBucketQty()
        {
            // Each call makes a new BackgroundWorker whose DoWork runs on a thread-pool thread, so
            // overlapping calls run side by side. No completion handler is attached. All errors
            // are caught inside DoWork and logged locally, so callers never see a failure.
            BackgroundWorker bg_Gt = new BackgroundWorker();
            bg_Gt.DoWork += new DoWorkEventHandler(delegate(object send, DoWorkEventArgs args)
            { 
                try
                {                
                    DataSet result = bmb.GetBucketsQty();
                    if (result != null)
                    {
                        if (result.Tables.Count > 0)
                        {
                            #region 料桶低位报警
                            // The low-stock check runs only when BucketLowGaugeValue is positive.
                            // With 0 or less, bucket colours and the PC alarm are left as they
                            // are, but the quantity texts below are still updated.
                            if (Mtd.BucketLowGaugeValue > 0)
                            {
                                DataView dv = new DataView(result.Tables[0]);
                                GBucketsArea.Dispatcher.Invoke(new Action(() =>
                                {
                                    bool hasLowBucket = false;
                                    for (int i = 0; i < Buckets1.Children.Count; i++)
                                    {
                                        ucBucket _bucket = (ucBucket)Buckets1.Children[i];
                                        //注意该语句大小写是敏感
                                        dv.RowFilter = "BucketNo='NO." + _bucket.Bucket_No.PadLeft(2, '0') + "'";
                                        // A bucket with no quantity row counts as low: it turns
                                        // red and raises the alarm flag.
                                        if (dv.Count > 0)
                                        {
                                            // The comparison includes equality. With a threshold
                                            // of 50, a quantity of 50 is red and 50.1 is default.
                                            // A non-numeric Qty throws, and the exception is
                                            // caught by the DoWork catch.
                                            if (decimal.Parse(dv[0]["Qty"].ToString()) <= Mtd.BucketLowGaugeValue)
                                            {
                                                _bucket.BucketStatusColor = UserControls.uc.BucketsColor.Red;
                                                hasLowBucket = true;
                                            }
                                            else
                                            {
                                                _bucket.BucketStatusColor = UserControls.uc.BucketsColor.Default;
                                            }
                                        }
                                        else
                                        {
                                            _bucket.BucketStatusColor = UserControls.uc.BucketsColor.Red;
                                            hasLowBucket = true;
                                        }
                                    }
                                    for (int i = 0; i < Buckets2.Children.Count; i++)
                                    {
                                        ucBucket _bucket = (ucBucket)Buckets2.Children[i];
                                        dv.RowFilter = "BucketNo='NO." + _bucket.Bucket_No.PadLeft(2, '0') + "'";
                                        if (dv.Count > 0)
                                        {
                                            if (decimal.Parse(dv[0]["Qty"].ToString()) <= Mtd.BucketLowGaugeValue)
                                            {
                                                _bucket.BucketStatusColor = UserControls.uc.BucketsColor.Red;
                                                hasLowBucket = true;
                                            }
                                            else
                                            {
                                                _bucket.BucketStatusColor = UserControls.uc.BucketsColor.Default;
                                            }
                                        }
                                        else
                                        {
                                            _bucket.BucketStatusColor = UserControls.uc.BucketsColor.Red;
                                            hasLowBucket = true;
                                        }
                                    }
                                    // The alarm is switched only on a change of state. PCAlarmON
                                    // is called only when PCAlarm is off, and PCAlarmOFF only when
                                    // it is on. With ms null, the colours still change but no
                                    // alarm is raised.
                                    if (hasLowBucket)
                                    {
                                        if (!RealTimeValue.MachineAlarm.PCAlarm && ms != null)
                                        {
                                            ms.PCAlarmON();
                                        }
                                    }
                                    else
                                    {
                                        if (RealTimeValue.MachineAlarm.PCAlarm && ms != null)
                                        {
                                            ms.PCAlarmOFF();
                                        }
                                    }
                                }));
                            }
                            #endregion

                            // Quantities are written to the shared RealTimeWeighing object from
                            // the worker thread. N0 rounds to a whole number with group
                            // separators, so 1234.6 shows as "1,235" under an English culture.
                            // Rows whose BucketNo falls outside NO.01 to NO.20 are ignored.
                            foreach (DataRow dr in result.Tables[0].Rows)
                            {
                                switch (dr["BucketNo"].ToString())
                                {
                                    case "NO.01":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_1 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "NO.02":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_2 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "NO.03":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_3 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "NO.04":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_4 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "NO.05":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_5 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "NO.06":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_6 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "NO.07":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_7 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "NO.08":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_8 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "NO.09":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_9 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "NO.10":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_10 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "NO.11":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_11 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "NO.12":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_12 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "NO.13":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_13 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "NO.14":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_14 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "NO.15":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_15 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "NO.16":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_16 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "NO.17":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_17 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "NO.18":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_18 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "NO.19":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_19 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "NO.20":
                                        RealTimeValue.RealTimeWeighing.NO_BucketQty_20 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.LOCAL);
                }
            });
                // RunWorkerAsync returns at once, so every caller continues before any quantity
                // has been read.
                bg_Gt.RunWorkerAsync(); 
        }

        /// <summary>
        /// Asks for confirmation with the A0048 and A0049 resource texts. Only a Yes answer calls
        /// PCRest, and nothing happens when ms is null. A missing resource key makes FindResource
        /// throw, and the exception is logged remotely.
        /// </summary>
        private void FunBtn_ClickReset()
        {
            try
            {
                if (MessageBox.Show(Application.Current.FindResource("A0048").ToString() + "?", Application.Current.FindResource("A0049").ToString(),
                    MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    if (ms != null)
                    {
                        ms.PCRest();
                    }
                }
                else return;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.REMOTE);
            }
        }

        /// <summary>
        /// Forwards the mode toggle to the MicroScale control. It does nothing when ms is null.
        /// </summary>
        private void FunBtn_AutoManualMode()
        {
            if (ms != null)
            {
                ms.AutoManualMode();
            }
        }

        /// <summary>
        /// Unloading this window shuts down the whole application. The endless clock and polling
        /// tasks run on thread-pool threads, which do not keep the process alive.
        /// </summary>
        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        /// <summary>
        /// 退出左上角关闭按钮事件
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            ///点击左上角关闭按钮 时候 关闭重设定  退出按钮
            if (ms != null)
            {
                // Closing is refused outright unless the MicroScale state is IDLE. When ms is
                // null, the window closes with no prompt at all.
                if (ms.MState != StateMachine.IDLE)
                {
                    MessageBox.Show(Application.Current.FindResource("A0050").ToString());
                    e.Cancel = true;
                }
                else
                {
                    MessageBoxResult mb = MessageBox.Show(Application.Current.FindResource("A0051").ToString() + "?", Application.Current.FindResource("A0049").ToString(),
                    MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (mb != MessageBoxResult.Yes)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        // Runs only after the user confirms, so the MicroScale control can clean
                        // up before the window closes and Window_Unloaded shuts down the
                        // application.
                        ms.UserControlUnloaded();
                    }
                }
            }
        }

        private void SomeCommandAction(object sender, ExecutedRoutedEventArgs e)
        {
            // Dispatches on the command's Text, and only "F8" is handled. The command must be a
            // RoutedUICommand, because the result of the as-cast is dereferenced directly.
            switch ((e.Command as RoutedUICommand).Text)
            {
                case "F8":
                    if (bs != null)
                    {
                        // Opens a modal entry dialog whose completion event passes the typed
                        // barcode to bs.QueryBarcode. Nothing opens when FoolProofing left bs
                        // null.
                        ManualBarcode mb = new ManualBarcode();
                        mb.manualBarcodeComplete += new ManualBarcode.ManualBarcodeComplete(bs.QueryBarcode);
                        mb.ShowDialog();
                    }
                    break;
            }
        }
    }
}
