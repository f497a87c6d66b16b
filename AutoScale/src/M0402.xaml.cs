/*
 * Drives the main station window of a weighing line. It binds shared real-time objects to screen
 * areas, styles the bucket, scale, schedule and error cards, and keeps them filled from the
 * database and from the MicroScale station control. Window_Loaded wires everything up: a
 * one-second clock task, a schedule refresh hooked to B_MainForm.RefreshWorkOrder, a background
 * first load, and MicroScale events for queue changes, manual refresh and, with MES present, batch
 * completion plus a 15-second schedule poll. Database reads run off the UI thread, and control
 * writes go through a Dispatcher. Closing needs the scale state to be IDLE and a confirmation.
 */
using System;
using System.Linq;
using System.Data;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Threading;
using Common;
using AutoScale.BLL;
using AutoScale.BLL.Forms;
using AutoScale.Business.StationUI;

namespace AutoScale
{
    /// <summary>
    /// Interaction logic for M0402.xaml
    /// </summary>
    public partial class M0402 : Window
    {
        /// <summary>
        /// Business object used only by GetBucketQty to read per-bucket stock quantities.
        /// </summary>
        private B_MaterialAndBucket bmb = new B_MaterialAndBucket();

        /// <summary>
        /// Resolved once at construction from the device list loaded by LoadDeviceXml;
        /// FirstOrDefault leaves it null when no device carries that name.
        /// </summary>
        private AutoScale.Business.Common.SystemClass.DeviceService ds = AutoScale.Business.Common.SystemClass.LoadDeviceXml.listDeviceServices.Where(g => g.Name == "MMicroScale01").FirstOrDefault();

        /// <summary>
        /// Station control created in Window_Loaded and added to PLCStateGrid. Every caller checks
        /// it for null, because it stays null until Window_Loaded reaches its creation and stays
        /// null if an earlier step throws.
        /// </summary>
        private AutoScale.Business.StationUI.MicroScale ms;

        /// <summary>
        /// Scanner control consulted only by the F8 command; that handler does nothing while this
        /// is null.
        /// </summary>
        private AutoScale.UserControls.ucBarcodeScan bs;

        /// <summary>
        /// Scanner variant created only when the FoolProofing app setting is "Y"; otherwise it
        /// stays null.
        /// </summary>
        private AutoScale.UserControls.ucBarcodeScanNoPLC bs2;

        public M0402()
        {
            InitializeComponent();

            // The real-time grid, barcode and bucket area share one RealTimeWeighing object, so a
            // property change on it updates all three together, including the NO_BucketQty_n
            // values written by GetBucketQty.
            RealTimeGrid.DataContext = Business.Common.SystemClass.RealTimeValue.RealTimeWeighing;
            ErrorMsg.DataContext = Business.Common.SystemClass.RealTimeValue.MachineAlarm;
            Barcode.DataContext = Business.Common.SystemClass.RealTimeValue.RealTimeWeighing;
            GBucketsArea.DataContext = Business.Common.SystemClass.RealTimeValue.RealTimeWeighing;
            FunBtn.DataContext = Business.Common.SystemClass.RealTimeValue.AutoManualNotify;
        }

        /// <summary>
        /// Any exception stops the remaining setup at that point and is only logged, so later steps
        /// such as creating and wiring MicroScale are skipped.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                BucketHead1.TbStyle = UserControls.uc.UserControlStyles.LeftSide;
                // Each bucket card gets its number here. BindBucketsInfo and GetBucketQty later
                // match database rows on each card's Bucket_No, so these values must stay in step
                // with the BucketNo data.
                Bucket1.Bucket_No = "1";
                Bucket1.TbStyle = UserControls.uc.UserControlStyles.BothSide;
                Bucket1.Bucket_Img = "1";
                Bucket2.Bucket_No = "2";
                Bucket2.TbStyle = UserControls.uc.UserControlStyles.BothSide;
                Bucket2.Bucket_Img = "1";
                Bucket3.Bucket_No = "3";
                Bucket3.TbStyle = UserControls.uc.UserControlStyles.BothSide;
                Bucket3.Bucket_Img = "1";
                Bucket4.Bucket_No = "4";
                Bucket4.TbStyle = UserControls.uc.UserControlStyles.RightBothCorner;
                Bucket4.Bucket_Img = "1";
                
                Scale01.TbStyle = UserControls.uc.UserControlStyles.NoCorner;
                Scale02.TbStyle = UserControls.uc.UserControlStyles.RightSide;
                Scale01.ucLoad();
                Scale02.ucLoad();

                WorkOrder01.TbStyle = UserControls.uc.UserControlStyles.NoCorner;
                WorkOrder02.TbStyle = UserControls.uc.UserControlStyles.RightSide;
                ErrorMsg.FontColor = UserControls.uc.CellFontColor.Red;

                // These colors show until WorkOrderSechdule_Refresh recolors filled rows by
                // OrderState; rows it only blanks keep whatever color they last had.
                WoSchedule1.TbColor = UserControls.uc.WoScheduleColor.Finished;
                WoSchedule2.TbColor = UserControls.uc.WoScheduleColor.Finished;
                WoSchedule3.TbColor = UserControls.uc.WoScheduleColor.Running;
                WoSchedule4.TbColor = UserControls.uc.WoScheduleColor.Waiting;
                WoSchedule5.TbColor = UserControls.uc.WoScheduleColor.Waiting;
                WoSchedule6.TbColor = UserControls.uc.WoScheduleColor.Waiting;
                WoSchedule6.TbStyle = UserControls.uc.UserControlStyles.DownSide;

                ErrorBarcode1.TbStyle = UserControls.uc.UserControlStyles.UpSide;
                ErrorBarcode2.TbStyle = UserControls.uc.UserControlStyles.NoCornerCenter;
                ErrorBarcode3.TbStyle = UserControls.uc.UserControlStyles.DownSide;

                Menu1.MenuLoad();
                FunBtn.SetButtonStatus();

                // Shows the machine id with a leading "#", e.g. "#3".
                LineNo.Text = "#" + Common.Mtd.MachineID;

                // Loops for the life of the process on a pool thread, pushing date and time into
                // the header once a second. Dispatcher.Invoke blocks each pass until the UI thread
                // has applied the update.
                Task date = new Task(() =>
                    {
                        while (true)
                        {
                            GridTime.Dispatcher.Invoke(new Action(() =>
                            {
                                DateTime now = DateTime.Now;
                                EquipDate.Text = now.ToString("yyyy/MM/dd");
                                EquipTime.Text = now.ToString("HH:mm:ss");
                            }));
                            System.Threading.Thread.Sleep(1000);
                        }
                    }
                );
                date.Start();

                // RefreshWorkOrder is reached through the type, so it is a static event; the
                // handler runs on whatever thread raises it, and WorkOrderSechdule_Refresh
                // dispatches its own control writes.
                B_MainForm.ParamEventArgs ParamEventArgs = new B_MainForm.ParamEventArgs(() =>
                 {
                     WorkOrderSechdule_Refresh();
                 });
                B_MainForm.RefreshWorkOrder += ParamEventArgs;

                // The first data load runs off the UI thread. When the connection flag is false,
                // only this one error box appears, because neither loader is called.
                Task WorkingOrder = new Task(() =>
                    {
                        if (!Common.Mtd.DatabaseConnectionOK)
                        {
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    new WMsgBox("ERROR", "Database connection failure").ShowDialog();
                                }
                            ));
                        }
                        else
                        {
                            WorkOrderSechdule_Refresh();
                            BindBucketsInfo();
                        }
                    }
                );
                WorkingOrder.Start();
                
                // Stock is read regardless of the connection check above; GetBucketQty starts its
                // own BackgroundWorker and only logs failures.
                GetBucketQty();

                // The AppSettings indexer returns null for a missing key. In that case ToString
                // throws, and the catch below skips the rest of the setup, including MicroScale
                // creation.
                if (System.Configuration.ConfigurationManager.AppSettings["FoolProofing"].ToString() == "Y")
                {
                    bs2 = new UserControls.ucBarcodeScanNoPLC();
                    // The scanner's AfterFeedinTanks event triggers a stock re-read, so bucket
                    // colors and the alarm follow the new quantities.
                    bs2.AfterFeedinTanks += new UserControls.ucBarcodeScanNoPLC.FeedinTanks(() => { GetBucketQty(); });
                    PLCStateGrid.Children.Add(bs2);
                    bs2.Visibility = System.Windows.Visibility.Collapsed;
                }

                ms = new Business.StationUI.MicroScale();
                ms.Margin = new Thickness(10);
                // A manual refresh from the station control only re-reads stock, through
                // ms_manualRefresh.
                ms.manualRefresh += new MicroScale.ManualRefresh(ms_manualRefresh);

                // QueueChange is static on MicroScale, so this handler is attached to the class
                // rather than to ms and fires for any instance that raises it.
                Business.StationUI.MicroScale.QueueChange += new MicroScale.QueueChangeEventArgs(MicroScale_QueueChange);

                if (Mtd.MESExist)
                {

                    // Only with MES present: each completed batch is handed to a new
                    // BatchCompleteReporter with its work order number and batch.
                    Business.StationUI.MicroScale.BatchComplete += new MicroScale.BatchCompleteEventArgs((WorkOrderNo, Batch) =>
                    {
                        new Forms.BatchCompleteReporter().MicroScale_BatchComplete(WorkOrderNo, Batch);
                    });

                    // Polls the schedule every 15 seconds, the first time 15 seconds after load,
                    // for the life of the process.
                    Task Refresh = new Task(() =>
                    {
                        while (true)
                        {
                            System.Threading.Thread.Sleep(15000);
                            WorkOrderSechdule_Refresh();
                        }
                    });
                    Refresh.Start();
                }

                // Added after all event wiring, so an exception in any step above leaves the
                // control out of the visual tree.
                PLCStateGrid.Children.Add(ms);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Handles MicroScale's manualRefresh by re-reading stock; the argument is not used.
        /// Failures are logged.
        /// </summary>
        void ms_manualRefresh(object obj)
        {
            try
            {
                GetBucketQty();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Raised through MicroScale's static QueueChange, possibly off the UI thread, so each grid
        /// is updated inside its own Dispatcher.Invoke. Each block has its own try, so a failure in
        /// one still lets the others run.
        /// </summary>
        private void MicroScale_QueueChange()
        {
            QueueGrid.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    for (int i = 0; i < QueueGrid.Children.Count; i++)
                    {
                        // The queue is shown newest first: the last element of
                        // qScaleSchedulingModels goes to the first card. With a queue of 3, card 0
                        // shows index 2 and card 1 shows index 1. With fewer entries than cards,
                        // the extra cards are blanked.
                        int Record_index = MicroScale.qScaleSchedulingModels.Count - 1 - i;//正显示的索引
                        if (Record_index < 0)
                        {
                            // The card is cleared and rebound so it no longer shows an order that
                            // has left the queue.
                            UserControls.ucWorkingOrder ucEmpty = (UserControls.ucWorkingOrder)QueueGrid.Children[i];
                            ucEmpty.R0Text = string.Empty;
                            ucEmpty.R1Text = string.Empty;
                            ucEmpty.R2Text = string.Empty;
                            ucEmpty.R3Text = string.Empty;
                            ucEmpty.bindData();
                            continue;
                        }
                        UserControls.ucWorkingOrder ucWo = (UserControls.ucWorkingOrder)QueueGrid.Children[i];
                        ucWo.R0Text = MicroScale.qScaleSchedulingModels.ElementAt(Record_index).WorkOrderNo;
                        ucWo.R1Text = MicroScale.qScaleSchedulingModels.ElementAt(Record_index).CurrentBatch.ToString();
                        if (MicroScale.qScaleSchedulingModels.ElementAt(Record_index).listAlarmInformationModels != null)
                        {
                            // R1 turns red when the order has any alarm whose AlarmType is 2 or 3.
                            // Otherwise, and also when the alarm list is null, it uses the color
                            // (18, 250, 177).
                            if (MicroScale.qScaleSchedulingModels.ElementAt(Record_index).listAlarmInformationModels.Where(at => at.AlarmType == 2 || at.AlarmType == 3).Count() > 0)
                            {
                                ucWo.R1Foreground = Colors.Red;
                            }
                            else
                            {
                                ucWo.R1Foreground = Color.FromRgb(18, 250, 177);
                            }
                        }
                        else
                        {
                            ucWo.R1Foreground = Color.FromRgb(18, 250, 177);
                        }
                        if (MicroScale.qScaleSchedulingModels.ElementAt(Record_index).isWeighing)
                        {
                            // R2 sums SetValue times 1000 and R3 sums WeighingValue over formula
                            // lines whose ChannelNo_Sort is at most 2*i+2, where i is the card
                            // index. Card 0 takes channels up to 2, card 1 up to 4. With SetValue
                            // 0.25 on channel 1 and 0.5 on channel 2, card 0 shows 750. A null
                            // formula list shows "0".
                            ucWo.R2Text = MicroScale.qScaleSchedulingModels.ElementAt(Record_index).listFormulaModels == null ? "0" : MicroScale.qScaleSchedulingModels.ElementAt(Record_index).listFormulaModels.Where(cs => cs.ChannelNo_Sort <= 2 * i + 2).Sum(st => Double.Parse((st.SetValue * 1000).ToString())).ToString();
                            ucWo.R3Text = MicroScale.qScaleSchedulingModels.ElementAt(Record_index).listFormulaModels != null ? MicroScale.qScaleSchedulingModels.ElementAt(Record_index).listFormulaModels.Where(cs => cs.ChannelNo_Sort <= 2 * i + 2).Sum(wt => wt.WeighingValue).ToString() : "0";
                        }
                        else
                        {
                            // An order that is not weighing shows zero for both set and weighed
                            // totals, whatever its formula lines hold.
                            ucWo.R2Text = "0";
                            ucWo.R3Text = "0";
                        }
                        ucWo.bindData();
                    }
                }
                catch (Exception ex)
                {
                    Log.GetIns().WriteErrorLog(ex);
                }
            }));
        
            ErrorBarcodeGrid.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    // Each card is cleared first, then card i gets entry i of
                    // listWeighingErrorNotifys with a 1-based number. Cards beyond the list stay
                    // empty, and entries beyond the card count are not shown.
                    for (int i = 0; i < ErrorBarcodeGrid.Children.Count; i++)
                    {
                        UserControls.ucErrorBarcode ucErrBk = (UserControls.ucErrorBarcode)ErrorBarcodeGrid.Children[i];
                        ucErrBk.ErrorBarcodeNo = "";
                        ucErrBk.ErrorBarcode = "";
                        if (Business.Common.SystemClass.RealTimeValue.listWeighingErrorNotifys.Count > i)
                        {
                            ucErrBk.ErrorBarcodeNo = (i+1).ToString();
                            ucErrBk.ErrorBarcode = Business.Common.SystemClass.RealTimeValue.listWeighingErrorNotifys[i].ErrorBarcode;
                        }
                        ucErrBk.BindData();
                    }
                }
                catch (Exception ex)
                {
                    Log.GetIns().WriteErrorLog(ex);
                }
            }));
            
            // Runs on the raising thread after both dispatched blocks have finished, since
            // Dispatcher.Invoke waits. GetBucketQty then starts its own worker.
            try
            {
                GetBucketQty();
          
                AutoScale.BLL.B_MainForm.RefreshWorkOrderList();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        #region 加载原料库状态／库存

        /// <summary>
        /// Reads bucket assignments via B_MainForm.GetBucketsInfo on the calling thread. It copies
        /// PartNo and IOValue from the row whose BucketNo equals each card's Bucket_No; cards
        /// without a matching row keep their current values.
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
                        }
                    ));
                    return;
                }
                else
                {
                    B_MainForm bll = new B_MainForm();
                    System.Data.DataTable dts = bll.GetBucketsInfo();
                    DataView _MaterialListRowView = new DataView(dts);
                    GBucketsArea.Dispatcher.Invoke(new Action(() =>
                     {
                         for (int i = 0; i < Buckets1.Children.Count; i++)
                         {
                             UserControls.ucBucket ucb = (UserControls.ucBucket)Buckets1.Children[i];
                             // The filter compares against the bare number, e.g. "1", whereas
                             // GetBucketQty matches keys in the "NO.01" form, so the two tables
                             // are keyed differently.
                             _MaterialListRowView.RowFilter = "BucketNo='" + ucb.Bucket_No + "'";
                             if (_MaterialListRowView.Count > 0)
                             {
                                 ucb.Bucket_PN = _MaterialListRowView[0]["PartNo"].ToString();
                                 // IOValue replaces the "1" image value set in Window_Loaded, and
                                 // BindData redraws the card.
                                 ucb.Bucket_Img = _MaterialListRowView[0]["IOValue"].ToString();
                                 ucb.BindData();
                             }
                         }
                     })
                    );
                }
            }
            catch (Exception ex)
            {
                // Failures here are shown in a message box as well as logged as a database error.
                System.Windows.MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DataBaseOperation);
            }
        }

        #endregion
  
        #region 加载工单调度表

        /// <summary>
        /// Fills at most six schedule rows from the work-order list, in the order the table returns
        /// them. It is reached from the load task, the RefreshWorkOrder event and the 15-second
        /// poll, so it can run on several threads; only the control writes are dispatched.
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
                        }
                    ));
                    return;
                }
                else
                {
                    B_MainForm bll = new B_MainForm();
                    System.Data.DataTable dt = bll.GetWorkOrderList();
                    // Caps the filled rows at six: 9 rows give k = 6, and 4 rows give k = 4.
                    int k = dt.Rows.Count > 6 ? 6 : dt.Rows.Count;
                    GWoSchedule.Dispatcher.Invoke(new Action(() =>
                   {
                       // Every card is cleared first, so rows left over from a longer earlier list
                       // disappear when the new list is shorter.
                       for (int i = 0; i < GWoSchedule.Children.Count; i++)
                       {
                           UserControls.ucWoSchedule ucws = (UserControls.ucWoSchedule)GWoSchedule.Children[i];
                           ucws.C0Text = string.Empty;
                           ucws.C1Text = string.Empty;
                           ucws.C2Text = string.Empty;
                           ucws.C3Text = string.Empty;
                           ucws.BindData();
                       }
                       int len = 0;
                       for (int i = 0; i < k; i++)
                       {
                           UserControls.ucWoSchedule ucWoSchedule = (UserControls.ucWoSchedule)GWoSchedule.Children[i];
                           ucWoSchedule.C0Text = (i + 1).ToString();
                           ucWoSchedule.C1Text = dt.Rows[i]["WorkOrderNo"].ToString();
                           ucWoSchedule.C2Text = dt.Rows[i]["BatchNum"].ToString();
                           ucWoSchedule.C3Text = dt.Rows[i]["FormulaCode"].ToString();
                           // Work order number and formula code are padded with trailing spaces to
                           // the longer of the two, e.g. "WO123" and "F1" both end up 5 characters
                           // long.
                           len = ucWoSchedule.C1Text.Length > ucWoSchedule.C3Text.Length ? ucWoSchedule.C1Text.Length : ucWoSchedule.C3Text.Length;
                           ucWoSchedule.C1Text = ucWoSchedule.C1Text.PadRight(len, ' ');
                           ucWoSchedule.C3Text = ucWoSchedule.C3Text.PadRight(len, ' ');
                           // OrderState "3", "2" and "1" map to Finished, Running and Waiting; any
                           // other value leaves the card's previous color.
                           switch (dt.Rows[i]["OrderState"].ToString())
                           {
                               case "3":
                                   ucWoSchedule.TbColor = UserControls.uc.WoScheduleColor.Finished;
                                   break;
                               case "2":
                                   ucWoSchedule.TbColor = UserControls.uc.WoScheduleColor.Running;
                                   break;
                               case "1":
                                   ucWoSchedule.TbColor = UserControls.uc.WoScheduleColor.Waiting;
                                   break;
                           }
                           ucWoSchedule.BindData();
                       }
                   }));
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DataBaseOperation);
            }
        }

        #endregion

        /// <summary>
        /// Refreshes what the chosen menu may have changed: bucket assignments after
        /// MaterialAndBucket or FactoryParaConf, stock after BucketStock, and button state after
        /// UserLogin. Other codes do nothing.
        /// </summary>
        private void Menu1_AfterMenuClick(string MenuCode)
        {
            switch (MenuCode)
            {
                case "MaterialAndBucket":
                case "FactoryParaConf":
                    // Inside this dispatched action BindBucketsInfo runs on the UI thread, so its
                    // database read blocks the UI. Its own Invoke on the same dispatcher then
                    // executes inline.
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
        /// Rebinds the localized resources of the three header controls after a language change;
        /// the menu code is not used.
        /// </summary>
        private void Menu1_ChangeLang(string MenuCode)
        {
            BucketHead1.BindResource();
            RealTimeWeighingHead.BindResource();
            WorkingOrderHead.BindResource();
        }

        #region GetBucketQty 获取原料库存

        /// <summary>
        /// Reads stock through bmb on a new BackgroundWorker and returns at once. A null DataSet or
        /// one without tables does nothing, and any exception is only logged. Each call starts a
        /// separate worker, so several reads can overlap.
        /// </summary>
        private void GetBucketQty()
        {
            System.ComponentModel.BackgroundWorker bkw = new System.ComponentModel.BackgroundWorker();
            bkw.DoWork += new System.ComponentModel.DoWorkEventHandler((object send, System.ComponentModel.DoWorkEventArgs args) =>
                {
                    try
                    {
                        DataSet ds = bmb.GetBucketsQty();
                        if (ds != null)
                        {
                            if (ds.Tables.Count > 0)
                            {
                                //关键原料库存低小车不动
                                if (Common.Mtd.BucketLowGaugeValue > 0)
                                {
                                    // A threshold of zero or less skips the low-stock check
                                    // entirely, so neither card colors nor the alarm are touched.
                                    DataView _MaterialListRowView = new DataView(ds.Tables[0]);
                                    GBucketsArea.Dispatcher.Invoke(new Action(() =>
                                        {
                                            bool isNoNull = false;
                                            for (int i = 0; i < Buckets1.Children.Count; i++)
                                            {
                                                UserControls.ucBucket ucBk = (UserControls.ucBucket)Buckets1.Children[i];
                                                // Cards are matched as "NO." plus the number
                                                // left-padded to two digits, so Bucket_No "4" looks
                                                // for "NO.04" and "12" for "NO.12".
                                                _MaterialListRowView.RowFilter = "BucketNo='NO." + ucBk.Bucket_No.PadLeft(2, '0') + "'";
                                                if (_MaterialListRowView.Count > 0)
                                                {
                                                    // A Qty at or below the threshold marks the card
                                                    // red: with a threshold of 50, Qty 50 is red and
                                                    // 50.5 is default. A bucket with no stock row is red
                                                    // as well, and any red card sets isNoNull.
                                                    if (decimal.Parse(_MaterialListRowView[0]["Qty"].ToString()) <= Mtd.BucketLowGaugeValue)
                                                    {
                                                        ucBk.BucketStatusColor = UserControls.uc.BucketsColor.Red;
                                                        isNoNull = true;
                                                    }
                                                    else
                                                    {
                                                        ucBk.BucketStatusColor = UserControls.uc.BucketsColor.Default;
                                                    }
                                                }
                                                else
                                                {
                                                    ucBk.BucketStatusColor = UserControls.uc.BucketsColor.Red;
                                                    isNoNull = true;
                                                }
                                            }
                                            // The alarm changes only on a transition. It is
                                            // switched on when some bucket is low and PCAlarm is
                                            // off, and switched off when none is low and PCAlarm
                                            // is on. Nothing happens while ms is null.
                                            if (isNoNull)
                                            {
                                                if (!Business.Common.SystemClass.RealTimeValue.MachineAlarm.PCAlarm)
                                                {
                                                    if (ms != null)
                                                    {
                                                        ms.PCAlarmON();
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (Business.Common.SystemClass.RealTimeValue.MachineAlarm.PCAlarm)
                                                {
                                                    if (ms != null)
                                                    {
                                                        ms.PCAlarmOFF();
                                                    }
                                                }
                                            }
                                        })
                                     );
                                }

                                // This step runs whatever the threshold is. BucketNo values
                                // outside NO.01 to NO.20 are ignored, and N0 rounds to whole
                                // numbers with group separators, so 1234.6 shows as "1,235" under
                                // a culture that groups with commas.
                                foreach (System.Data.DataRow ddr in ds.Tables[0].Rows)
                                {
                                    switch (ddr["BucketNo"].ToString())
                                    {
                                        case "NO.01":
                                            AutoScale.Business.Common.SystemClass.RealTimeValue.RealTimeWeighing.NO_BucketQty_1 = String.Format("{0:N0}", Double.Parse(ddr["Qty"].ToString()));
                                            break;
                                        case "NO.02":
                                            AutoScale.Business.Common.SystemClass.RealTimeValue.RealTimeWeighing.NO_BucketQty_2 = String.Format("{0:N0}", Double.Parse(ddr["Qty"].ToString()));
                                            break;
                                        case "NO.03":
                                            AutoScale.Business.Common.SystemClass.RealTimeValue.RealTimeWeighing.NO_BucketQty_3 = String.Format("{0:N0}", Double.Parse(ddr["Qty"].ToString()));
                                            break;
                                        case "NO.04":
                                            AutoScale.Business.Common.SystemClass.RealTimeValue.RealTimeWeighing.NO_BucketQty_4 = String.Format("{0:N0}", Double.Parse(ddr["Qty"].ToString()));
                                            break;
                                        case "NO.05":
                                            AutoScale.Business.Common.SystemClass.RealTimeValue.RealTimeWeighing.NO_BucketQty_5 = String.Format("{0:N0}", Double.Parse(ddr["Qty"].ToString()));
                                            break;
                                        case "NO.06":
                                            AutoScale.Business.Common.SystemClass.RealTimeValue.RealTimeWeighing.NO_BucketQty_6 = String.Format("{0:N0}", Double.Parse(ddr["Qty"].ToString()));
                                            break;
                                        case "NO.07":
                                            AutoScale.Business.Common.SystemClass.RealTimeValue.RealTimeWeighing.NO_BucketQty_7 = String.Format("{0:N0}", Double.Parse(ddr["Qty"].ToString()));
                                            break;
                                        case "NO.08":
                                            AutoScale.Business.Common.SystemClass.RealTimeValue.RealTimeWeighing.NO_BucketQty_8 = String.Format("{0:N0}", Double.Parse(ddr["Qty"].ToString()));
                                            break;
                                        case "NO.09":
                                            AutoScale.Business.Common.SystemClass.RealTimeValue.RealTimeWeighing.NO_BucketQty_9 = String.Format("{0:N0}", Double.Parse(ddr["Qty"].ToString()));
                                            break;
                                        case "NO.10":
                                            AutoScale.Business.Common.SystemClass.RealTimeValue.RealTimeWeighing.NO_BucketQty_10 = String.Format("{0:N0}", Double.Parse(ddr["Qty"].ToString()));
                                            break;
                                        case "NO.11":
                                            AutoScale.Business.Common.SystemClass.RealTimeValue.RealTimeWeighing.NO_BucketQty_11 = String.Format("{0:N0}", Double.Parse(ddr["Qty"].ToString()));
                                            break;
                                        case "NO.12":
                                            AutoScale.Business.Common.SystemClass.RealTimeValue.RealTimeWeighing.NO_BucketQty_12 = String.Format("{0:N0}", Double.Parse(ddr["Qty"].ToString()));
                                            break;
                                        case "NO.13":
                                            AutoScale.Business.Common.SystemClass.RealTimeValue.RealTimeWeighing.NO_BucketQty_13 = String.Format("{0:N0}", Double.Parse(ddr["Qty"].ToString()));
                                            break;
                                        case "NO.14":
                                            AutoScale.Business.Common.SystemClass.RealTimeValue.RealTimeWeighing.NO_BucketQty_14 = String.Format("{0:N0}", Double.Parse(ddr["Qty"].ToString()));
                                            break;
                                        case "NO.15":
                                            AutoScale.Business.Common.SystemClass.RealTimeValue.RealTimeWeighing.NO_BucketQty_15 = String.Format("{0:N0}", Double.Parse(ddr["Qty"].ToString()));
                                            break;
                                        case "NO.16":
                                            AutoScale.Business.Common.SystemClass.RealTimeValue.RealTimeWeighing.NO_BucketQty_16 = String.Format("{0:N0}", Double.Parse(ddr["Qty"].ToString()));
                                            break;
                                        case "NO.17":
                                            AutoScale.Business.Common.SystemClass.RealTimeValue.RealTimeWeighing.NO_BucketQty_17 = String.Format("{0:N0}", Double.Parse(ddr["Qty"].ToString()));
                                            break;
                                        case "NO.18":
                                            AutoScale.Business.Common.SystemClass.RealTimeValue.RealTimeWeighing.NO_BucketQty_18 = String.Format("{0:N0}", Double.Parse(ddr["Qty"].ToString()));
                                            break;
                                        case "NO.19":
                                            AutoScale.Business.Common.SystemClass.RealTimeValue.RealTimeWeighing.NO_BucketQty_19 = String.Format("{0:N0}", Double.Parse(ddr["Qty"].ToString()));
                                            break;
                                        case "NO.20":
                                            AutoScale.Business.Common.SystemClass.RealTimeValue.RealTimeWeighing.NO_BucketQty_20 = String.Format("{0:N0}", Double.Parse(ddr["Qty"].ToString()));
                                            break;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex);
                    }
                }
            );
            bkw.RunWorkerAsync();
        }

        #endregion

        /// <summary>
        /// Asks for confirmation using the localized texts A0048 and A0049, and calls ms.PCRest
        /// only on Yes and only when ms exists.
        /// </summary>
        private void FunBtn_ClickReset()
        {
            try
            {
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
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DataBaseOperation);
            }
        }

        /// <summary>
        /// Forwards the mode button to ms.AutoManualMode; it does nothing before ms exists.
        /// </summary>
        private void FunBtn_AutoManualMode()
        {
            if (ms != null)
            {
                ms.AutoManualMode();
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
        /// Closing is cancelled while the scale state is anything but IDLE; otherwise it needs a
        /// Yes to the A0051 prompt, and only then is ms.UserControlUnloaded called. With ms null
        /// the window closes without any prompt.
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
                    MessageBoxResult MR = MessageBox.Show(Application.Current.FindResource("A0051").ToString() + "?", Application.Current.FindResource("A0049").ToString(), MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (MR != MessageBoxResult.Yes)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        ms.UserControlUnloaded();
                    }
                }
            }
        }

        /// <summary>
        /// Routes commands by their Text, and only "F8" is handled: it opens a ManualBarcode dialog
        /// whose completion event feeds bs.QueryBarcode. Nothing opens while bs is null.
        /// </summary>
        private void SomeCommandAction(object sender, ExecutedRoutedEventArgs e)
        {
            ManualBarcode mbr;
            switch (((RoutedUICommand)e.Command).Text)
            {
                case "F8":
                    if (bs != null)
                    {
                        mbr = new ManualBarcode();
                        mbr.manualBarcodeComplete += new ManualBarcode.ManualBarcodeComplete(bs.QueryBarcode);
                        mbr.ShowDialog();
                    }
                    break;
            }
        }
    }
}
