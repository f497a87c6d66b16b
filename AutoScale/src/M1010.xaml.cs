/*
 * Main station window for a weighing line with 4 to 12 material buckets. It sizes its bucket,
 * real-time weighing and work-order queue grids to Mtd.MachineType columns and binds them to
 * shared SRealTimeValue objects. Window_Loaded starts a one-second clock, a one-shot database load
 * and, with MES, a 15-second schedule refresh, then creates the SMicroScale control and subscribes
 * to its queue, manual-refresh and batch-complete events. Bucket stock is read on a
 * BackgroundWorker, and results reach the controls through Dispatcher.Invoke; low stock also
 * raises or clears the PC alarm. WindowRendered loads menus and sets button authority, and closing
 * is refused while the scale is not idle.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using AutoScale.BLL;
using AutoScale.BLL.Forms;
using System.Configuration;
using AutoScale.UserControls;
using static AutoScale.UserControls.uc;
using System.ComponentModel;
using System.Resources;
using System.Windows.Resources;
using System.Net.Sockets;
using System.Collections.Generic;
using UserAuthority.Model;
using UserAuthority.DAL;
using UserAuthority.BLL;
using System.Linq;
using System.Windows.Media.Effects;
using AutoScale.Business.StationUI;
using System.Data;
using Common;

namespace AutoScale
{
    /// <summary>
    /// M1010.xaml 的交互逻辑
    /// </summary>
    public partial class M1010 : BaseWindow
    {
        static bool isMenuExpand = false;//主菜单菜单是否展开

        /// <summary>
        /// Supplies the per-bucket stock table read by GetBucketQty.
        /// </summary>
        B_MaterialAndBucket bmb = new B_MaterialAndBucket();
        /// <summary>
        /// First device service named "SMicroScale01" from the loaded device list, or null when no
        /// entry has that name.
        /// </summary>
        AutoScale.Business.Common.SystemClass.DeviceService ds = AutoScale.Business.Common.SystemClass.LoadDeviceXml.listDeviceServices.Where(g => g.Name == "SMicroScale01").FirstOrDefault();
        /// <summary>
        /// Authority and menu API used by WindowRendered and deleg1 to log in, look up menus and
        /// read the current user's authorities.
        /// </summary>
        B_Api bu = new B_Api();
        #region 窗体初始加载
        /// <summary>
        /// Created near the end of Window_Loaded, so it stays null before that or when an earlier
        /// step throws; every later use checks for null.
        /// </summary>
        SMicroScale ms;
        /// <summary>
        /// Created only when the FoolProofing app setting is "Y"; the F8 manual-barcode command
        /// does nothing while it is null.
        /// </summary>
        ucSBarcodeScan bs;
        public M1010()
        {
            InitializeComponent();
            // Several grids share the same RealTimeWeighing instance, so one property change
            // updates all of them.
            RealTimeGrid.DataContext = AutoScale.Business.Common.SystemClass.SRealTimeValue.RealTimeWeighing;
            ErrorMsg.DataContext = AutoScale.Business.Common.SystemClass.SRealTimeValue.MachineAlarm;
            Pop_Error.DataContext = AutoScale.Business.Common.SystemClass.SRealTimeValue.MachineAlarm.ErrorList;
            Barcode.DataContext = AutoScale.Business.Common.SystemClass.SRealTimeValue.RealTimeWeighing;
            GBucketsArea.DataContext = AutoScale.Business.Common.SystemClass.SRealTimeValue.RealTimeWeighing;
            FunBtn.DataContext = AutoScale.Business.Common.SystemClass.SRealTimeValue.AutoManualNotify;
            // The alarm notifier calls RefreshError whenever its message lists change, which keeps
            // the error popup list current.
            AutoScale.Business.Common.SystemClass.SRealTimeValue.MachineAlarm.RefreshError += new Business.PropertyUI.SAlarmNotify.RefreshErrorMassage(RefreshError);
        }
        /// <summary>
        /// 刷新错误信息表
        /// </summary>
        private void RefreshError(string ShowErrorMassage)
        {
            // The notifier may raise this off the UI thread, and ErrorList is bound to Pop_Error,
            // so the rebuild runs on the window's dispatcher.
            this.Dispatcher.Invoke(new Action(() =>
            {
                // The list is rebuilt rather than merged: important messages first, then ordinary
                // error messages. ToList takes a snapshot before each copy.
                AutoScale.Business.Common.SystemClass.SRealTimeValue.MachineAlarm.ErrorList.Clear();

                AutoScale.Business.Common.SystemClass.SRealTimeValue.MachineAlarm.ImportantMassageList.ToList().ForEach(e => AutoScale.Business.Common.SystemClass.SRealTimeValue.MachineAlarm.ErrorList.Add(e));
                AutoScale.Business.Common.SystemClass.SRealTimeValue.MachineAlarm.ErrorMassageList.ToList().ForEach(e => AutoScale.Business.Common.SystemClass.SRealTimeValue.MachineAlarm.ErrorList.Add(e));
            }));
        }
        /// <summary>
        /// 窗体启动
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Keeps the column count in 4..12; anything outside falls back to 12. For example,
                // 3 and 20 both become 12, while 8 stays 8.
                if (Mtd.MachineType < 4 || Mtd.MachineType > 12)
                {
                    Mtd.MachineType = 12;
                }
                //Bucket frame
                BucketHead1.TbStyle = UserControlStyles.LeftUpCorner;
                // Children[i] must be the bucket control for column i. The first MachineType
                // columns get width 1*, and the rest get width 0 so they disappear. With
                // MachineType 8 and 12 columns, columns 8 to 11 collapse.
                for (int i = 0; i < Buckets1.ColumnDefinitions.Count; i++)
                {
                    if (i < Mtd.MachineType)
                    {
                        ((ucSBucket)Buckets1.Children[i]).Bucket_No = (i + 1).ToString();
                        ((ucSBucket)Buckets1.Children[i]).TbStyle = UserControlStyles.UpSide;
                        ((ucSBucket)Buckets1.Children[i]).Bucket_Img = "1";
                        Buckets1.ColumnDefinitions[i].Width = new System.Windows.GridLength(1, System.Windows.GridUnitType.Star);
                        // The last visible bucket takes the right-hand corner style so the frame
                        // closes at the edge of the shown columns.
                        if (i == Mtd.MachineType - 1)
                            ((ucSBucket)Buckets1.Children[i]).TbStyle = UserControlStyles.RightUpCorner;
                    }
                    else
                    {
                        Buckets1.ColumnDefinitions[i].Width = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
                    }
                }
                //RealTimeWeighing
                for (int i = 0; i < RealTimeGrid.ColumnDefinitions.Count; i++)
                {
                    // Same column rule for the real-time weighing row, whose last visible cell
                    // takes the right-side style.
                    if (i < Mtd.MachineType)
                    {
                        ((ucRealTimeWeighing)RealTimeGrid.Children[i]).TbStyle = UserControlStyles.NoCorner;
                        RealTimeGrid.ColumnDefinitions[i].Width = new System.Windows.GridLength(1, System.Windows.GridUnitType.Star);
                        if (i == Mtd.MachineType - 1)
                            ((ucRealTimeWeighing)RealTimeGrid.Children[i]).TbStyle = UserControlStyles.RightSide;
                    }
                    else
                    {
                        RealTimeGrid.ColumnDefinitions[i].Width = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
                    }
                }
                //WorkingOrder
                for (int i = 0; i < QueueGrid.ColumnDefinitions.Count; i++)
                {
                    // Same column rule for the work-order queue row. MicroScale_QueueChange later
                    // fills only these first MachineType cells.
                    if (i < Mtd.MachineType)
                    {
                        ((ucWorkingOrder)QueueGrid.Children[i]).TbStyle = UserControlStyles.NoCorner;
                        QueueGrid.ColumnDefinitions[i].Width = new System.Windows.GridLength(1, System.Windows.GridUnitType.Star);
                        if (i == Mtd.MachineType - 1)
                            ((ucWorkingOrder)QueueGrid.Children[i]).TbStyle = UserControlStyles.RightSide;
                    }
                    else
                    {
                        QueueGrid.ColumnDefinitions[i].Width = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
                    }
                }
                ErrorMsg.FontColor = CellFontColor.Red;

                // Fixed colours until WorkOrderSechdule_Refresh overwrites the six schedule rows
                // with database states.
                WoSchedule1.TbColor = WoScheduleColor.Finished;
                WoSchedule2.TbColor = WoScheduleColor.Finished;
                WoSchedule3.TbColor = WoScheduleColor.Running;
                WoSchedule4.TbColor = WoScheduleColor.Waiting;
                WoSchedule5.TbColor = WoScheduleColor.Waiting;
                WoSchedule6.TbColor = WoScheduleColor.Waiting;
                WoSchedule6.TbStyle = UserControlStyles.DownSide;
                //ErrorBarcode锁定3个linecount
                ErrorBarcode1.TbStyle = UserControlStyles.UpSide;
                ErrorBarcode2.TbStyle = UserControlStyles.NoCornerCenter;
                ErrorBarcode3.TbStyle = UserControlStyles.DownSide;
                // Enables or disables the function buttons for the current state before any user
                // action.
                FunBtn.SetButtonStatus();
                LineNo.Text = "#" + Mtd.MachineID;


                // Runs for the window's lifetime. It updates the date and time once a second
                // through the grid's dispatcher, because the task runs off the UI thread.
                System.Threading.Tasks.Task clock = new System.Threading.Tasks.Task(() =>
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
                clock.Start();
                // Each time B_MainForm raises RefreshWorkOrder, the schedule table is reloaded
                // from the database.
                B_MainForm.RefreshWorkOrder += new B_MainForm.ParamEventArgs(() =>
                {
                    WorkOrderSechdule_Refresh();
                });
                // One-shot startup load off the UI thread. When the connection flag is false, an
                // error box is shown through the application dispatcher instead. Both called
                // methods check the flag again themselves.
                System.Threading.Tasks.Task clock1 = new System.Threading.Tasks.Task(() =>
                {
                    if (!Mtd.DatabaseConnectionOK)
                    {
                        System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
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
                clock1.Start();
                // Starts its own BackgroundWorker, so it returns at once and the bucket colours
                // and quantities arrive later.
                GetBucketQty();
                // ToString on a missing key throws. The catch at the end then logs it, and the
                // scale control below is never created.
                if (ConfigurationManager.AppSettings["FoolProofing"].ToString() == "Y")
                {
                    // The scanner control stays hidden but stays in the visual tree. After tanks
                    // are fed it re-reads stock so bucket colours and quantities follow the new
                    // levels.
                    bs = new ucSBarcodeScan();
                    bs.AfterFeedinTanks += new ucSBarcodeScan.FeedinTanks(() =>
                    {
                        GetBucketQty();
                    });
                    PLCStateGrid.Children.Add(bs);
                    bs.Visibility = Visibility.Collapsed;
                    // Lock icons are shown only on the visible buckets.
                    for (int i = 0; i < Mtd.MachineType; i++)
                    {
                        ((ucSBucket)Buckets1.Children[i]).ShowBucketLock = true;
                    }
                }
                ms = new SMicroScale();
                ms.Margin = new Thickness(10);
                // manualRefresh is per-instance, while QueueChange is a static event on
                // SMicroScale.
                ms.manualRefresh += new SMicroScale.ManualRefresh(ms_manualRefresh);
                SMicroScale.QueueChange += new SMicroScale.QueueChangeEventArgs(MicroScale_QueueChange);
                // With MES present, each completed batch of a work order is reported through a new
                // BatchCompleteReporter. The schedule also reloads every 15 seconds in an endless
                // loop.
                if (Mtd.MESExist)
                {
                    AutoScale.Business.StationUI.SMicroScale.BatchComplete += new SMicroScale.BatchCompleteEventArgs((WorkOrderNo, Batch) =>
                    {
                        Forms.BatchCompleteReporter cls = new Forms.BatchCompleteReporter();
                        cls.MicroScale_BatchComplete(WorkOrderNo, Batch);
                    });
                    System.Threading.Tasks.Task clockms = new System.Threading.Tasks.Task(() =>
                    {
                        while (true)
                        {
                            System.Threading.Thread.Sleep(15000);
                            WorkOrderSechdule_Refresh();
                        }
                    });
                    clockms.Start();
                }
                // The scale control is added last, after all its handlers are attached.
                PLCStateGrid.Children.Add(ms);
            }
            catch (Exception ex)
            {
                // Any failure above is logged, and the remaining setup steps are skipped.
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.错误日志);
            }
        }
        /// <summary>
        /// Re-reads bucket stock when the scale control asks for a manual refresh. A failure to
        /// start the read is logged.
        /// </summary>
        private void ms_manualRefresh(object obj)
        {
            try
            {
                GetBucketQty();
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.错误日志);
            }
        }
        /// <summary>
        /// Refreshes three things after the scale queue changes. First the queue columns and then
        /// the error-barcode rows are updated synchronously on the UI thread. After that come a
        /// stock re-read and a work-order list refresh.
        /// </summary>
        private void MicroScale_QueueChange()
        {
            QueueGrid.Dispatcher.Invoke(new Action(() =>
            {
                try
                {

                    for (int i = 0; i < Mtd.MachineType; i++)
                    {
                        // The queue is shown newest-last: column 0 takes the last model, column 1
                        // the one before it, and so on. With 3 queued models, columns 0..2 show
                        // indexes 2, 1, 0 and the remaining columns are blanked.
                        int qSchdulingIndex = SMicroScale.qScaleSchedulingModels.Count - 1 - i;
                        if (qSchdulingIndex >= 0)
                        {
                            ucWorkingOrder ucw = ((ucWorkingOrder)QueueGrid.Children[i]);
                            ucw.R0Text = SMicroScale.qScaleSchedulingModels.ElementAt(qSchdulingIndex).WorkOrderNo;
                            ucw.R1Text = SMicroScale.qScaleSchedulingModels.ElementAt(qSchdulingIndex).CurrentBatch.ToString();
                            // A null alarm list counts as no alarm. R1 turns red only when some
                            // alarm has type 2 or 3; otherwise it uses the same green as below.
                            if (SMicroScale.qScaleSchedulingModels.ElementAt(qSchdulingIndex).listAlarmInformationModels != null)
                            {
                                if (SMicroScale.qScaleSchedulingModels.ElementAt(qSchdulingIndex).listAlarmInformationModels.Where(at => at.AlarmType == 2 || at.AlarmType == 3).Count() > 0)
                                {
                                    ucw.R1Foreground = System.Windows.Media.Colors.Red;
                                }
                                else
                                {
                                    ucw.R1Foreground = System.Windows.Media.Color.FromRgb(18, 250, 177);
                                }
                            }
                            else
                            {
                                ucw.R1Foreground = System.Windows.Media.Color.FromRgb(18, 250, 177);
                            }
        
                            if (SMicroScale.qScaleSchedulingModels.ElementAt(qSchdulingIndex).isWeighing == true)
                            {
                                // Target is the running sum of SetValue × 1000 over channels up to
                                // this column's number. With i = 2 and set values 0.5, 0.25 and
                                // 0.1 on channels 1–3, it shows 850. A missing listFormulaModels
                                // shows "0", as in the next line.
                                ucw.R2Text = SMicroScale.qScaleSchedulingModels.ElementAt(qSchdulingIndex).listFormulaModels == null ? "0" : ((SMicroScale.qScaleSchedulingModels.ElementAt(qSchdulingIndex).listFormulaModels.Where(cs => cs.ChannelNo_Sort <= i + 1 )).Sum(st => double.Parse((st.SetValue * new decimal(1000)).ToString()))).ToString();
                                // Actual weight is the running sum of WeighingValue over channels
                                // up to this column's number, with no ×1000 scaling.
                                ucw.R3Text = SMicroScale.qScaleSchedulingModels.ElementAt(qSchdulingIndex).listFormulaModels == null ? "0" : (SMicroScale.qScaleSchedulingModels.ElementAt(qSchdulingIndex).listFormulaModels.Where(cs => cs.ChannelNo_Sort <= i + 1)).Sum(wt => wt.WeighingValue).ToString();
                            }
                            else
                            {
                                // A queued model that is not weighing shows zero target and actual
                                // weight.
                                ucw.R2Text = "0";
                                ucw.R3Text = "0";
                            }
                            ucw.bindData();
                        }
                        else
                        {
                            // Columns beyond the queue length are blanked so stale orders from an
                            // earlier refresh do not remain.
                            ucWorkingOrder ucw = ((ucWorkingOrder)QueueGrid.Children[i]);
                            ucw.R0Text = string.Empty;
                            ucw.R1Text = string.Empty;
                            ucw.R2Text = string.Empty;
                            ucw.R3Text = string.Empty;
                            ucw.bindData();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.错误日志);
                }
            }));
            // Each row is cleared first and then filled from the matching error notice, numbered
            // from 1. With 5 notices and 3 rows, only the first three show. With 1 notice, rows 2
            // and 3 stay empty.
            ErrorBarcodeGrid.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    for (int i = 0; i < ErrorBarcodeGrid.Children.Count; i++)
                    {
                        ucErrorBarcode ucw = ((ucErrorBarcode)ErrorBarcodeGrid.Children[i]);
                        ucw.ErrorBarcodeNo = "";
                        ucw.ErrorBarcode = "";
                        if (AutoScale.Business.Common.SystemClass.SRealTimeValue.listWeighingErrorNotifys.Count > i)
                        {
                            ucw.ErrorBarcodeNo = (i + 1).ToString();
                            ucw.ErrorBarcode = AutoScale.Business.Common.SystemClass.SRealTimeValue.listWeighingErrorNotifys[i].ErrorBarcode;
                        }
                        ucw.BindData();
                    }
                }
                catch (Exception ex)
                {
                    Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.错误日志);
                }
            }));
            // Runs on the calling thread after both dispatcher calls have finished.
            try
            {
                GetBucketQty();
                B_MainForm.RefreshWorkOrderList();
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.错误日志);
            }
        }
        /// <summary>
        /// 窗体根据页面标识显示不同数量的物料桶
        /// </summary>
        private void BindBucketsInfo()
        {
            try
            {
                // Without a connection an error box is shown and no bucket is changed.
                if (!Mtd.DatabaseConnectionOK)
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        new WMsgBox("ERROR", "Database connection failure").ShowDialog();
                    }));
                    return;
                }
                B_MainForm b_MainForm = new B_MainForm();
                System.Data.DataTable dt = b_MainForm.GetBucketsInfo();
                // One view is reused, and its filter is reset for each bucket.
                DataView dv = new DataView(dt);
                GBucketsArea.Dispatcher.Invoke(new Action(() =>
                {
                    for (int k = 0; k < (Mtd.MachineType); k++)
                    {
                        ucSBucket Bucket = (ucSBucket)Buckets1.Children[k];
                        // Matches on the bucket number as shown, such as "3", unlike GetBucketQty,
                        // which pads it to "NO.03". A bucket with no matching row keeps its
                        // earlier part number and image.
                        dv.RowFilter = "BucketNo='" + Bucket.Bucket_No + "'";
                        if (dv.Count > 0)
                        {
                            Bucket.Bucket_PN = dv[0]["PartNo"].ToString();
                            Bucket.Bucket_Img = dv[0]["IOValue"].ToString();
                            Bucket.BindData();
                        }

                    }
                }));
            }
            catch (Exception ex)
            {
                // The message box appears on whichever thread called this method, and the error is
                // then logged as a database error.
                System.Windows.MessageBox.Show(ex.Message);
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.数据库异常);
            }
        }
        /// <summary>
        /// 工单排程表刷新
        /// </summary>
        private void WorkOrderSechdule_Refresh()
        {
            try
            {
                // Without a connection an error box is shown, and the schedule keeps its previous
                // contents.
                if (!Mtd.DatabaseConnectionOK)
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        new WMsgBox("ERROR", "Database connection failure").ShowDialog();
                    }));
                    return;
                }
                B_MainForm b_MainForm = new B_MainForm();
                System.Data.DataTable dt = b_MainForm.GetWorkOrderList();
                //displayList count
                int k = dt.Rows.Count > 6 ? 6 : dt.Rows.Count;
                GWoSchedule.Dispatcher.Invoke(new Action(() =>
                {
                    //Clear all
                    int i = 0;
                    // Every row is blanked first, so rows past k stay empty when the list shrinks.
                    for (; i < GWoSchedule.Children.Count; i++)
                    {
                        ucWoSchedule ucw = ((ucWoSchedule)GWoSchedule.Children[i]);
                        ucw.C0Text = string.Empty;
                        ucw.C1Text = string.Empty;
                        ucw.C2Text = string.Empty;
                        ucw.C3Text = string.Empty;
                        ucw.BindData();
                    }
                    int len = 0;
                    for (i = 0; i < k; i++)
                    {
                        //Bind data
                        ucWoSchedule ucw = ((ucWoSchedule)GWoSchedule.Children[i]);
                        ucw.C0Text = (i + 1).ToString();
                        ucw.C1Text = dt.Rows[i]["WorkOrderNo"].ToString();
                        ucw.C2Text = dt.Rows[i]["BatchNum"].ToString();
                        ucw.C3Text = dt.Rows[i]["FormulaCode"].ToString();
                        // Order number and formula code are padded to the longer of the two. For
                        // example, "WO12" and "F1" give "F1" padded to four characters.
                        len = ucw.C1Text.Length > ucw.C3Text.Length ? ucw.C1Text.Length : ucw.C3Text.Length;
                        ucw.C1Text = ucw.C1Text.PadRight(len, ' ');
                        ucw.C3Text = ucw.C3Text.PadRight(len, ' ');

                        // OrderState 3, 2 and 1 map to finished, running and waiting. Any other
                        // value leaves the row's earlier colour unchanged.
                        switch (dt.Rows[i]["OrderState"].ToString())
                        {
                            case "3":
                                ucw.TbColor = WoScheduleColor.Finished;
                                break;
                            case "2":
                                ucw.TbColor = WoScheduleColor.Running;
                                break;
                            case "1":
                                ucw.TbColor = WoScheduleColor.Waiting;
                                break;
                        }
                        ucw.BindData();
                    }
                }));
            }
            catch (Exception ex)
            {
                // Failures are logged as database errors, and no message is shown.
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.数据库异常);
            }
        }
        #endregion

        #region 窗体事件
        /// <summary>
        /// 窗体键盘按键事件
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }
        /// <summary>
        /// 计时器 关闭菜单
        /// </summary>
        void timerMenu_Tick(object sender, EventArgs e)
        {
        }
        private void Menu1_MenuMouseEnter(object obj)
        {
        }
        private void Menu1_MenuMouseLeave(object obj)
        {
        }
        /// <summary>
        /// Reacts after a menu item is handled elsewhere. Bucket and factory settings reload bucket
        /// info, stock changes re-read quantities, and a login refreshes button state. Here
        /// BindBucketsInfo runs inside a UI dispatcher call, so its database read happens on the UI
        /// thread.
        /// </summary>
        private void Menu1_AfterMenuClick(string MenuCode)
        {
            switch (MenuCode)
            {
                case "MaterialAndBucket":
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
        /// 切换语言 绑定窗体资源中动态值
        /// </summary>
        private void Menu1_ChangeLang(string MenuCode)
        {
            // Rebinds the header controls so their captions follow the newly loaded language
            // resources.
            BucketHead1.BindResource();
            RealTimeWeighingHead.BindResource();
            WorkingOrderHead.BindResource();
        }
        #endregion
        /// <summary>
        /// Checks database reachability every 5 seconds on a BackgroundWorker by opening a TCP
        /// connection to port 1433. It stores the result in Mtd.DatabaseConnectionOK, which the
        /// load methods check.
        /// </summary>
        void ListeningDatabase()
        {
            BackgroundWorker bgw = new BackgroundWorker();
            bgw.DoWork += new DoWorkEventHandler(delegate(object send, DoWorkEventArgs args)
            {
                // Only the host part of DBIP is used. For a value written as host\instance, the
                // text before the backslash is kept.
                string dbip = ConfigurationManager.AppSettings["DBIP"].ToString().Split('\\')[0].ToString();
                while (true)
                {
                    Socket tcpClient = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    IAsyncResult result = tcpClient.BeginConnect(dbip, 1433, null, null);
                    // Waits at most 2 seconds. A connection still pending after that is treated as
                    // down and logged.
                    result.AsyncWaitHandle.WaitOne(2000, true);
                    if (!result.IsCompleted)
                    {
                        tcpClient.Close();
                        Mtd.DatabaseConnectionOK = false;
                        Common.Log.GetIns().WriteErrorLog(new Exception("数据库连接失败"), Common.Log.LogType.错误日志);
                    }
                    else
                    {
                        tcpClient.Close();
                        Mtd.DatabaseConnectionOK = true;
                    }
                    System.Threading.Thread.Sleep(5000);
                }
            });
            bgw.RunWorkerAsync();
        }
        /// <summary>
        /// Reads bucket stock on a BackgroundWorker, then colours the buckets and publishes
        /// formatted quantities. Exceptions are logged inside the worker, so the caller never sees
        /// them.
        /// </summary>
        void GetBucketQty()
        {
            BackgroundWorker bgw = new BackgroundWorker();
            bgw.DoWork += new DoWorkEventHandler(delegate(object send, DoWorkEventArgs args)
            {
                try
                {
                    DataSet ds = bmb.GetBucketsQty();
                    if (ds != null)
                    {
                        if (ds.Tables.Count > 0)
                        {
                            // Colouring and the alarm apply only when a positive low-stock
                            // threshold is set. Quantities below are published either way.
                            if (Mtd.BucketLowGaugeValue > 0)
                            {
                                DataView dv = new DataView(ds.Tables[0]);
                                GBucketsArea.Dispatcher.Invoke(new Action(() =>
                                {
                                    bool isAlmera = false;
                                    for (int k = 0; k < (Mtd.MachineType); k++)
                                    {
                                        ucSBucket Bucket = (ucSBucket)Buckets1.Children[k];
                                        // Rows are keyed "NO." plus the two-digit bucket number,
                                        // so bucket 3 matches "NO.03".
                                        dv.RowFilter = "BucketNo='NO." + Bucket.Bucket_No.PadLeft(2, '0') + "'";
                                        if (dv.Count > 0)
                                        {
                                            // The threshold is inclusive: with a threshold of 500,
                                            // a quantity of 500 turns the bucket red.
                                            if (decimal.Parse(dv[0]["Qty"].ToString()) <= Mtd.BucketLowGaugeValue)
                                            {
                                                Bucket.BucketStatusColor = BucketsColor.Red;
                                                isAlmera = true;
                                            }
                                            else
                                                Bucket.BucketStatusColor = BucketsColor.Default;
                                        }
                                        else
                                        {
                                            // A bucket with no stock row is treated as empty and
                                            // raises the alarm.
                                            Bucket.BucketStatusColor = BucketsColor.Red;
                                            isAlmera = true;
                                        }
                                    }
                                    // The alarm is switched on only when it is currently off and
                                    // off only when it is currently on, so unchanged states send
                                    // no command.
                                    if (isAlmera)
                                    {
                                        if (!AutoScale.Business.Common.SystemClass.SRealTimeValue.MachineAlarm.PCAlarm)
                                        {
                                            if (ms != null)
                                            {
                                                ms.PCAlarmON();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (AutoScale.Business.Common.SystemClass.SRealTimeValue.MachineAlarm.PCAlarm)
                                        {
                                            if (ms != null)
                                            {
                                                ms.PCAlarmOFF();
                                            }
                                        }
                                    }
                                }));
                            }
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                // Only NO.01 to NO.12 are published. N0 rounds to a whole number
                                // with group separators, so 1234.6 shows as 1,235 in a culture
                                // that uses commas.
                                switch (dr["BucketNo"].ToString())
                                {
                                    case "NO.01":
                                        AutoScale.Business.Common.SystemClass.SRealTimeValue.RealTimeWeighing.NO_BucketQty_1 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "NO.02":
                                        AutoScale.Business.Common.SystemClass.SRealTimeValue.RealTimeWeighing.NO_BucketQty_2 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "NO.03":
                                        AutoScale.Business.Common.SystemClass.SRealTimeValue.RealTimeWeighing.NO_BucketQty_3 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "NO.04":
                                        AutoScale.Business.Common.SystemClass.SRealTimeValue.RealTimeWeighing.NO_BucketQty_4 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "NO.05":
                                        AutoScale.Business.Common.SystemClass.SRealTimeValue.RealTimeWeighing.NO_BucketQty_5 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "NO.06":
                                        AutoScale.Business.Common.SystemClass.SRealTimeValue.RealTimeWeighing.NO_BucketQty_6 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "NO.07":
                                        AutoScale.Business.Common.SystemClass.SRealTimeValue.RealTimeWeighing.NO_BucketQty_7 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "NO.08":
                                        AutoScale.Business.Common.SystemClass.SRealTimeValue.RealTimeWeighing.NO_BucketQty_8 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "NO.09":
                                        AutoScale.Business.Common.SystemClass.SRealTimeValue.RealTimeWeighing.NO_BucketQty_9 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "NO.10":
                                        AutoScale.Business.Common.SystemClass.SRealTimeValue.RealTimeWeighing.NO_BucketQty_10 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "NO.11":
                                        AutoScale.Business.Common.SystemClass.SRealTimeValue.RealTimeWeighing.NO_BucketQty_11 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                    case "NO.12":
                                        AutoScale.Business.Common.SystemClass.SRealTimeValue.RealTimeWeighing.NO_BucketQty_12 = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        break;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.错误日志);
                }
            });
            bgw.RunWorkerAsync();
        }
        private void FunBtn_ClickReset()
        {
            try
            {
                // Asks for confirmation with localized texts A0048 and A0049. Only Yes sends the
                // reset to the scale control.
                if (System.Windows.MessageBox.Show(System.Windows.Application.Current.FindResource("A0048").ToString() + "?", System.Windows.Application.Current.FindResource("A0049").ToString(), System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    if (ms != null)
                    {
                        ms.PCRest();
                    }
                    return;
                }
            }
            catch (Exception ex)
            {
                // Failures are logged under the database-error category.
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.数据库异常);
            }
        }
        private void FunBtn_AutoManualMode()
        {
            // Has no effect before the scale control exists.
            if (ms != null)
            {
                ms.AutoManualMode();
            }
        }

        /// <summary>
        /// 窗体关闭时的处理动作
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (ms != null)
            {
                // A running scale blocks closing: message A0050 is shown and the close is
                // cancelled.
                if(ms.MState != StateMachine.IDLE)
                {
                    System.Windows.MessageBox.Show(System.Windows.Application.Current.FindResource("A0050").ToString());
                    e.Cancel = true;
                    return;
                }
                // From idle, the operator must still confirm. Any answer other than Yes cancels
                // the close.
                MessageBoxResult dr = System.Windows.MessageBox.Show(System.Windows.Application.Current.FindResource("A0051").ToString() + "?", System.Windows.Application.Current.FindResource("A0049").ToString(), System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question);
                if (!(dr == MessageBoxResult.Yes))
                {
                    e.Cancel = true;
                    return;
                }
                // UserControlUnloaded is called only when the operator answers Yes and the window
                // closes.
                ms.UserControlUnloaded();
            }
        }
        #region 窗体内防呆部分
        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unloading the main window ends the whole application.
            System.Windows.Application.Current.Shutdown();
        }
        #endregion
        private void SomeCommandAction(Object sender, ExecutedRoutedEventArgs e)
        {
            // Commands are told apart by their text. Only "F8" is handled, and only when the
            // scanner control exists: it opens a manual barcode dialog whose result goes to the
            // scanner's barcode query.
            switch (((RoutedUICommand)e.Command).Text)
            {
                case "F8":
                    if (bs != null)
                    {
                        ManualBarcode manualBarcode = new ManualBarcode();
                        manualBarcode.manualBarcodeComplete += new ManualBarcode.ManualBarcodeComplete(bs.QueryBarcode);
                        manualBarcode.ShowDialog();
                    }
                    break;
            }
        }
        private void ErrorMsg_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Clicking the error line opens the popup that lists all current alarms.
            Pop_Error.IsOpen = true;
        }

        #region Auth
        private void WindowRendered(object sender, EventArgs e)
        {
            try
            {
                // The same handler serves both the authority check and the authority init, so
                // button states are set either way.
                bu.SetFormAuthCheckDelegentEvent(new D_Api.DelegEvent(deleg1));
                bu.SetFormAuthInitDelegentEvent(new D_Api.DelegEvent(deleg1));
                Menu1.MenuLoad();//UI菜单加载
                // The menu must be loaded before login so that GetMenu can find the items below.
                bu.Login();
                var authCheck = bu.GetMenu("M007");
                if (authCheck != null)
                {
                    // M007 and M041 are shown as opposites: with fool-proofing on only M007 is
                    // visible, and with it off only M041. This uses Common.Mtd.FoolProofing, not
                    // the app setting read in Window_Loaded.
                    authCheck.Visibility = Common.Mtd.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
                }
                var authUnCheck = bu.GetMenu("M041");
                if (authUnCheck != null)
                {
                    authUnCheck.Visibility = Common.Mtd.FoolProofing ? Visibility.Collapsed : Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                // Any failure is shown in full to the operator, including the stack trace.
                MessageBox.Show(ex.ToString());
            }
        }
        private void deleg1(string[] p)
        {
            try
            {
                // Each function button is enabled only when the user's authority list for menu
                // M037 has a matching entry after trimming: Reset for ImgReset, Switch for
                // ImgChaDan and Finish for ImgEnd. An empty list disables all three.
                List<AuthModel> list = bu.GetAuthByMenuNo("M037");
                Boolean flag = false;
                foreach (var a in list)
                {
                    if (a.AuthNo.Trim() == "Reset")
                    {
                        flag = true;
                        break;
                    }
                }
                FunBtn.ImgReset.IsEnabled = flag;
                flag = false;
                foreach (var a in list)
                {
                    if (a.AuthNo.Trim() == "Switch")
                    {
                        flag = true;
                        break;
                    }
                }
                FunBtn.ImgChaDan.IsEnabled = flag;
                flag = false;
                foreach (var a in list)
                {
                    if (a.AuthNo.Trim() == "Finish")
                    {
                        flag = true;
                        break;
                    }
                }
                FunBtn.ImgEnd.IsEnabled = flag;
            }
            catch
            {
                // Errors are passed on unchanged to whoever raised the authority event.
                throw;
            }
        }


        private void MenuClickEvent(string pMenuNo, List<AuthModel> pListAuth)
        {
            // Menu clicks are handed to the base window, which handles the menu action.
            base.OnMenuClickEvent(pMenuNo, pListAuth);
        }
        #endregion
        protected override void OnChangeLanguage(string LanguageCode)
        {
            // The base window's language change is forwarded to the menu, which switches the
            // language.
            Menu1._changeLanguage(LanguageCode);
        }

        protected override void OnMenuAfterMenuClick(string MenuCode)
        {
            // The base window's after-click notice is routed to the same handler that refreshes
            // buckets, stock or buttons.
            Menu1_AfterMenuClick(MenuCode);
        }

    }

}
