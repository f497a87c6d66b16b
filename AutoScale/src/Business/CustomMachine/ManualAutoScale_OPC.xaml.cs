/*
 * Shows one scale machine's bucket, its material stock and up to three scheduled work orders, and
 * lets the operator reset, stop or move ahead the order that is running. The parameterized
 * constructor binds several elements to manualAutoScaleAttribute, which the refresh methods fill,
 * and subscribes to main-form events that are filtered by MachineCode. It then loads stock and
 * schedule off the UI thread. The Reset, Stop and Insert handlers act on the CustomTemplate that
 * must be the first child of PLCStateGrid. Database state changes go through UpdateWorkOrderState,
 * which rereads the schedule once the write finishes.
 */
using AutoScale.BLL;
using AutoScale.BLL.Forms;
using AutoScale.Business.CustomModel;
using AutoScale.UserControls;
using static AutoScale.UserControls.uc;
using Common;
using CustomScale.Business.CustomMachine.ManualScaleSWS;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace AutoScale.Business.CustomMachine
{
    /// <summary>
    /// Interaction logic for ManualAutoScale_OPC.xaml
    /// </summary>
    public partial class ManualAutoScale_OPC : UserControl
    {
        #region "..."
        /// <summary>
        /// Backed by the xBucketNo dependency property; its value is the bucket identifier that
        /// BucketDoubleClick passes out with the order number.
        /// </summary>
        public string BucketNo
        {

            get { return (string)GetValue(xBucketNo); }
            set { SetValue(xBucketNo, value); }
        }

        public string MaterialNo
        {
            get { return (string)GetValue(xMaterialNo); }
            set { SetValue(xMaterialNo, value); }
        }

        /// <summary>
        /// Write-only: true shows the lock image, and false collapses it so it also gives up its
        /// layout space.
        /// </summary>
        public bool ShowBucketLock
        {
            set
            {
                BucketLock.Visibility = value == true ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Write-only: the image path is stored before bindData, so the picture control redraws
        /// with the new value and not the old one.
        /// </summary>
        public string Bucket_Img
        {
            set
            {
                BucketPic.Img = value;
                BucketPic.bindData();
            }
        }


        /// <summary>
        /// The getter returns only the stored value; the setter stores it and repaints the bucket
        /// number border at once.
        /// </summary>
        public BucketsColor BucketStatusColor
        {
            get { return _bColor; }
            set { _bColor = value; ChangeBucketColor(value); }
        }

        /// <summary>
        /// Red gives a red border, and every other value, Default included, gives the same orange
        /// as OrderState1; the text stays white in both cases.
        /// </summary>
        private void ChangeBucketColor(BucketsColor bc)
        {
            switch (bc)
            {
                case BucketsColor.Red:
                    {
                        bdBucketNo.Background = new SolidColorBrush(Color.FromRgb(254, 0, 0));
                        tbBucketNo.Foreground = new SolidColorBrush(Colors.White);
                        break;
                    }
                default:
                    {
                        bdBucketNo.Background = new SolidColorBrush(Color.FromRgb(230, 146, 4));
                        tbBucketNo.Foreground = new SolidColorBrush(Colors.White);
                        break;
                    }
            }
        }

        /// <summary>
        /// The BucketLockStatus wrapper below reads and writes through this property, not through
        /// xBucketLockStatus; its default is false.
        /// </summary>
        public static readonly DependencyProperty gpBucketLockStatus = DependencyProperty.RegisterAttached("Grade1", typeof(bool), typeof(ManualAutoScale_OPC), new UIPropertyMetadata(false));

        /// <summary>
        /// Setting true shows the unlock image and false the lock image; any failure while
        /// assigning the image is swallowed, so the stored value still changes.
        /// </summary>
        public bool BucketLockStatus
        {
            get
            {
                return (bool)GetValue(gpBucketLockStatus);
            }
            set
            {
                SetValue(gpBucketLockStatus, value);
                try
                {
                    BucketLock.Source = value ? UnLockBucketImageSource : LockBucketImageSource;
                }
                catch (Exception) { }
            }
        }

        public static readonly DependencyProperty xBucketNo = DependencyProperty.Register("BucketNo", typeof(string), typeof(ManualAutoScale_OPC));
        public static readonly DependencyProperty xMaterialNo = DependencyProperty.Register("MaterialNo", typeof(string), typeof(ManualAutoScale_OPC));

        /// <summary>
        /// When a binding or SetValue changes xBucketLockStatus, this callback forwards the new
        /// value to the BucketLockStatus setter, which updates gpBucketLockStatus and the image.
        /// WPF skips the callback when the value does not change, so an initial false raises
        /// nothing.
        /// </summary>
        public static readonly DependencyProperty xBucketLockStatus = DependencyProperty.Register("BucketLockStatus", typeof(bool), typeof(ManualAutoScale_OPC), new PropertyMetadata(false, (p, args) =>
        {
            ManualAutoScale_OPC m = (ManualAutoScale_OPC)p;
            m.BucketLockStatus = (bool)args.NewValue;
        }));

        public static readonly DependencyProperty xRealTimeValue = DependencyProperty.Register("RealTimeValue", typeof(string), typeof(ManualAutoScale_OPC));
        /// <summary>
        /// Plain wrapper over xRealTimeValue with no side effects.
        /// </summary>
        public string RealTimeValue
        {
            get { return (string)GetValue(xRealTimeValue); }
            set { SetValue(xRealTimeValue, value); }
        }

        /// <summary>
        /// Stays "-1" unless the parameterized constructor sets it. Event arguments are compared
        /// with it as strings, so "5" and "05" do not match. GetMaterialStock pads it and Insert
        /// parses it as an int.
        /// </summary>
        public string MachineCode = "-1";
        #endregion
        /// <summary>
        /// Used by UpdateWorkOrderState to write an order's state.
        /// </summary>
        public B_WorkOrder b_WorkOrder = new B_WorkOrder();
        private AutoScale.BLL.Forms.B_ManualScale b_ManualScale = new B_ManualScale();
        /// <summary>
        /// Supplies the bucket quantity table read by GetMaterialStock.
        /// </summary>
        private AutoScale.BLL.Forms.B_MaterialAndBucket bmb = new B_MaterialAndBucket();
        private ArrayList arrLog;  //log
        /// <summary>
        /// Schedule slot brushes: state 1 uses orange, state 2 green, and any other state black.
        /// </summary>
        SolidColorBrush OrderState1 = new SolidColorBrush(Color.FromRgb(230, 146, 4));
        SolidColorBrush OrderState2 = new SolidColorBrush(Color.FromRgb(102, 204, 0));
        SolidColorBrush OrderState3 = new SolidColorBrush(Colors.Black);

        /// <summary>
        /// DataContext for BucketLock, tbMaterialStock and workorderGrid. The schedule refresh and
        /// the stock query write its properties, and Stop edits its WorkBatch_NN values by
        /// reflection.
        /// </summary>
        public ManualAutoScaleAttribute manualAutoScaleAttribute = new ManualAutoScaleAttribute();

        /// <summary>
        /// Subscribers get the current order number and BucketNo when the bucket picture is
        /// double-clicked.
        /// </summary>
        public delegate void ParamEventArgs(string WorkOrderNo, string BucketNo);
        public event ParamEventArgs BucketDoubleClick;

        private BucketsColor _bColor = BucketsColor.Default;


        /// <summary>
        /// Pack URIs into the AutoScale assembly's Images folder; the BucketLockStatus setter
        /// chooses between the two.
        /// </summary>
        BitmapImage LockBucketImageSource = new BitmapImage(new Uri("/AutoScale;component/Images/Lock2.png", UriKind.Relative));
        BitmapImage UnLockBucketImageSource = new BitmapImage(new Uri("/AutoScale;component/Images/UnLock2.png", UriKind.Relative));


        #region "..."
        /// <summary>
        /// Builds the XAML only. No events are subscribed, no DataContext is set, arrLog stays null
        /// and MachineCode stays "-1".
        /// </summary>
        public ManualAutoScale_OPC()
        {
            InitializeComponent();
        }

        /// <summary>
        /// InitializeComponent must run first, because the named elements used below only exist
        /// after it.
        /// </summary>
        public ManualAutoScale_OPC(ManualAutoScaleParameter manualAutoScaleParameter)
        {
            InitializeComponent();
            arrLog = new ArrayList();
            MachineCode = manualAutoScaleParameter.MachineID;
            BucketLock.DataContext = manualAutoScaleAttribute;
            tbMaterialStock.DataContext = manualAutoScaleAttribute;
            workorderGrid.DataContext = manualAutoScaleAttribute;

            // RefreshWorkOrder passes no machine, so this handler always refreshes with this
            // control's own code. The SWS events carry a machine ID that the handlers compare with
            // MachineCode. The static events keep a reference to this instance for as long as they
            // hold these handlers.
            B_MainForm.RefreshWorkOrder += new B_MainForm.ParamEventArgs(() => WorkOrderSechdule_Refresh(MachineCode));
            B_MainForm.RefreshSWSWorkOrder += new B_MainForm.AddWorkOrderEventArgs(WorkOrderSechdule_Refresh);
            B_MainForm.UpdateWorkOrderBatchSWS += new B_MainForm.UpdateWorkOrderBatchSWSEventArgs(UpdateWorkOrderBatch);
            // Runs off the UI thread. GetMaterialStock only starts its own worker and returns, and
            // the schedule refresh then writes manualAutoScaleAttribute from this task's thread.
            System.Threading.Tasks.Task myTask = new System.Threading.Tasks.Task(() =>
            {
                GetMaterialStock();
                WorkOrderSechdule_Refresh(MachineCode);
            });
            myTask.Start();
        }

        /// <summary>
        /// Reads every bucket quantity on a worker thread and does nothing unless
        /// Mtd.BucketLowGaugeValue is above zero. It filters for this machine's bucket and then
        /// updates the colour and stock on the UI thread. Example: MachineCode "3" gives the filter
        /// BucketNo='SS.03', while "12" stays "SS.12". With a gauge of 5, a Qty of 4.5 turns the
        /// bucket red and a Qty of 8 sets it back to Default.
        /// </summary>
        public void GetMaterialStock()
        {
            //刷新一下料れ
            BackgroundWorker _BackgroundWorkerRefetch = new BackgroundWorker();
            _BackgroundWorkerRefetch.DoWork += new DoWorkEventHandler(delegate(object send, DoWorkEventArgs args)
            {
                try
                {
                    DataSet ds = bmb.GetBucketsQty();
                    // A null DataSet or one with no tables leaves the colour and stock untouched.
                    if (ds != null)
                    {
                        if (ds.Tables.Count > 0)
                        {
                            if (Mtd.BucketLowGaugeValue > 0)
                            {
                                DataView dv = new DataView(ds.Tables[0]);
                                // Invoke blocks the worker until the UI work is done.
                                // BucketStatusColor creates brushes on UI elements, so it must run
                                // on the dispatcher thread.
                                this.Dispatcher.Invoke(new Action(() =>
                                {
                                    bool IsShowHint = false;
                                    dv.RowFilter = "BucketNo='SS." + MachineCode.PadLeft(2, '0') + "'";
                                    // With no row for this bucket the bucket turns red, but
                                    // MaterialStock keeps its earlier value.
                                    if (dv.Count > 0)
                                    {
                                        // decimal.Parse throws on an empty or non-numeric Qty, and
                                        // the catch below logs the failure.
                                        if (decimal.Parse(dv[0]["Qty"].ToString()) <= Mtd.BucketLowGaugeValue)
                                        {
                                            this.BucketStatusColor = BucketsColor.Red;
                                            IsShowHint = true;
                                        }
                                        else
                                            this.BucketStatusColor = BucketsColor.Default;

                                        // Converting to double and back drops trailing zeros, so
                                        // "12.500" is shown as "12.5".
                                        manualAutoScaleAttribute.MaterialStock = Convert.ToDouble(dv[0]["Qty"].ToString()).ToString();
                                    }
                                    else
                                    {
                                        this.BucketStatusColor = BucketsColor.Red;
                                        IsShowHint = true;
                                    }
                                }));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.FileSystem);
                }
            });
            // The worker disposes itself when DoWork finishes, whether it completed normally or
            // ended in a logged exception.
            _BackgroundWorkerRefetch.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delegate(object send, RunWorkerCompletedEventArgs args)
            {
                _BackgroundWorkerRefetch.Dispose();
            });
            _BackgroundWorkerRefetch.RunWorkerAsync();
        }

        /// <summary>
        /// Applies a batch report for a running order. It does nothing for another machine, for
        /// another order number, or for a report below CurrentBatch. Example: CurrentBatch 2 and
        /// Batch 5. A report of 3 with isComplete false keeps isComplete false and sets Batch to 3.
        /// A report of 5 forces isComplete true. A report of 1 returns without changes.
        /// </summary>
        public void UpdateWorkOrderBatch(string _MachineID, string WorkOrderNo, int Batch, bool isComplete)
        {
            try
            {
                if (_MachineID != this.MachineCode)
                    return;

                // Assumes that PLCStateGrid's first child is a CustomTemplate. An empty grid or a
                // different child type throws, and the exception is logged.
                CustomTemplate ct = (CustomTemplate)PLCStateGrid.Children[0];
                if (ct.CurrentWorkOrder != null)
                {
                    if (WorkOrderNo == ct.CurrentWorkOrder.WorkOrderNo)
                    {
                        if (ct.CurrentWorkOrder.CurrentBatch <= Batch)
                        {
                            //當PLC批次回傳為要求批次時
                            if (ct.CurrentWorkOrder.Batch > Batch)
                            {
                                ct.CurrentWorkOrder.isComplete = isComplete;
                            }
                            else
                            {
                                ct.CurrentWorkOrder.isComplete = true;
                            }
                            // Batch is overwritten with the reported value in both branches, so
                            // the reported batch becomes the new target.
                            ct.CurrentWorkOrder.Batch = Batch;
                        }
                        else
                        { //避免當前批次已為要求批次時，批次被還原(記憶體還原)
                            return;
                        }
                        // The refresh runs only when the report was accepted; the early return
                        // above skips it.
                        WorkOrderSechdule_Refresh(_MachineID);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FileSystem);
            }
        }

        /// <summary>
        /// obj is matched by ToString, so a null obj throws and is logged to the DataBase log. All
        /// three slots are cleared before filling, so a schedule with fewer rows leaves the later
        /// slots blank. Rows past the third are ignored.
        /// </summary>
        public void WorkOrderSechdule_Refresh(object obj)
        {
            try
            {
                if (obj.ToString() != this.MachineCode)
                    return;

                DataSet ds = b_ManualScale.GetWorkOrderSchedule(obj.ToString());
                manualAutoScaleAttribute.WorkOrderNo_01 = "";
                manualAutoScaleAttribute.WorkBatch_01 = "";
                manualAutoScaleAttribute.WorkOrderState_01 = 0;

                manualAutoScaleAttribute.WorkOrderNo_02 = "";
                manualAutoScaleAttribute.WorkBatch_02 = "";
                manualAutoScaleAttribute.WorkOrderState_02 = 0;

                manualAutoScaleAttribute.WorkOrderNo_03 = "";
                manualAutoScaleAttribute.WorkBatch_03 = "";
                manualAutoScaleAttribute.WorkOrderState_03 = 0;

                if (ds.Tables.Count > 0)
                {
                    // Slots follow the row order returned by GetWorkOrderSchedule: row 0 fills
                    // _01, row 1 fills _02 and row 2 fills _03.
                    for (Int32 i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                manualAutoScaleAttribute.WorkOrderNo_01 = ds.Tables[0].Rows[i]["WorkOrderNo"].ToString();
                                manualAutoScaleAttribute.WorkBatch_01 = ds.Tables[0].Rows[i]["BatchNum"].ToString();
                                // OrderState "1" maps to state 1 and "2" to state 2. Any other
                                // text, including an empty string from DBNull, maps to state 3
                                // with the black brush.
                                if (ds.Tables[0].Rows[i]["OrderState"].ToString() == "1")
                                {
                                    manualAutoScaleAttribute.WorkOrderState_01 = 1;
                                    manualAutoScaleAttribute.WorkColor_01 = OrderState1;
                                }
                                else if (ds.Tables[0].Rows[i]["OrderState"].ToString() == "2")
                                {
                                    manualAutoScaleAttribute.WorkOrderState_01 = 2;
                                    manualAutoScaleAttribute.WorkColor_01 = OrderState2;
                                }
                                else
                                {
                                    manualAutoScaleAttribute.WorkOrderState_01 = 3;
                                    manualAutoScaleAttribute.WorkColor_01 = OrderState3;
                                }
                                break;
                            case 1:
                                manualAutoScaleAttribute.WorkOrderNo_02 = ds.Tables[0].Rows[i]["WorkOrderNo"].ToString();
                                manualAutoScaleAttribute.WorkBatch_02 = ds.Tables[0].Rows[i]["BatchNum"].ToString();
                                if (ds.Tables[0].Rows[i]["OrderState"].ToString() == "1")
                                {
                                    manualAutoScaleAttribute.WorkOrderState_02 = 1;
                                    manualAutoScaleAttribute.WorkColor_02 = OrderState1;
                                }
                                else if (ds.Tables[0].Rows[i]["OrderState"].ToString() == "2")
                                {
                                    manualAutoScaleAttribute.WorkOrderState_02 = 2;
                                    manualAutoScaleAttribute.WorkColor_02 = OrderState2;
                                }
                                else
                                {
                                    manualAutoScaleAttribute.WorkOrderState_02 = 3;
                                    manualAutoScaleAttribute.WorkColor_02 = OrderState3;
                                }
                                break;
                            case 2:
                                manualAutoScaleAttribute.WorkOrderNo_03 = ds.Tables[0].Rows[i]["WorkOrderNo"].ToString();
                                manualAutoScaleAttribute.WorkBatch_03 = ds.Tables[0].Rows[i]["BatchNum"].ToString();
                                if (ds.Tables[0].Rows[i]["OrderState"].ToString() == "1")
                                {
                                    manualAutoScaleAttribute.WorkOrderState_03 = 1;
                                    manualAutoScaleAttribute.WorkColor_03 = OrderState1;
                                }
                                else if (ds.Tables[0].Rows[i]["OrderState"].ToString() == "2")
                                {
                                    manualAutoScaleAttribute.WorkOrderState_03 = 2;
                                    manualAutoScaleAttribute.WorkColor_03 = OrderState2;
                                }
                                else
                                {
                                    manualAutoScaleAttribute.WorkOrderState_03 = 3;
                                    manualAutoScaleAttribute.WorkColor_03 = OrderState3;
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DataBase);
            }
        }

        #endregion
        #region "Button 事件"

        /// <summary>
        /// Only an explicit No cancels. The order number is passed to UpdateWorkOrderState before
        /// Dispose runs, so the background write still gets the number even though the in-memory
        /// order is cleared first.
        /// </summary>
        private void Reset_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (MessageBox.Show(Application.Current.FindResource("A0048").ToString() + "?", "", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                    return;

                CustomTemplate ct = (CustomTemplate)PLCStateGrid.Children[0];
                if (ct != null)
                {
                    // Reset confirms first, sends state 1 for the current work order number, then
                    // clears the current order in memory.
                    UpdateWorkOrderState(ct.CurrentWorkOrder.WorkOrderNo, 1);
                    ct.CurrentWorkOrder.Dispose();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FileSystem);
            }
        }


        /// <summary>
        /// Needs a current order number and shows A0045 if there is none, then asks for
        /// confirmation with A0046. A metering order is marked ended and complete at its current
        /// batch, and the matching schedule slot shows that batch. A non-metering order is set to
        /// state 3 and disposed, and NextMeteringJudge then runs.
        /// </summary>
        private void Stop_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                CustomTemplate ct = (CustomTemplate)PLCStateGrid.Children[0];
                if (ct != null)
                {
                    if (String.IsNullOrEmpty(ct.CurrentWorkOrder.WorkOrderNo))
                    {
                        new WMsgBox("ALARM", Application.Current.FindResource("A0045").ToString()).ShowDialog();
                        return;
                    }

                    if (MessageBox.Show(Application.Current.FindResource("A0046").ToString() + "?", "", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                        return;

                    // An order number made only of whitespace passes the empty check above, but
                    // then falls through here with no effect.
                    if (!String.IsNullOrWhiteSpace(ct.CurrentWorkOrder.WorkOrderNo))
                    {

                        if (ct.CurrentWorkOrder.Metering)
                        {
                            ct.CurrentWorkOrder.workOrderEnd = true;
                            ct.CurrentWorkOrder.isComplete = true;
                            // Setting the target batch to the batch now running stops any further
                            // batches for this order.
                            ct.CurrentWorkOrder.Batch = ct.CurrentWorkOrder.CurrentBatch;

                            // The first pass finds which WorkOrderNo_NN property holds the current
                            // order. "WorkOrderNo_" is 12 characters, so Substring(12, 2) takes
                            // the slot digits: WorkOrderNo_02 gives WorkBatch_02. If several slots
                            // match, the last one wins. If none match, PropertyValueName stays
                            // empty and the second pass writes nothing.
                            PropertyInfo[] pi1 = manualAutoScaleAttribute.GetType().GetProperties();
                            string PropertyName = string.Empty;
                            string PropertyValue = string.Empty;
                            string PropertyValueName = string.Empty;
                            foreach (PropertyInfo p in pi1)
                            {
                                try
                                {
                                    PropertyName = p.Name;
                                    if (PropertyName.Contains("WorkOrderNo_"))
                                    {
                                        PropertyValue = Convert.ToString(p.GetValue(manualAutoScaleAttribute, null));
                                        if (PropertyValue == ct.CurrentWorkOrder.WorkOrderNo)
                                        {
                                            PropertyValueName = "WorkBatch_" + PropertyName.Substring(12, 2);
                                        }
                                    }
                                }

                                catch (Exception E)
                                {
                                    throw E;
                                }
                            }

                            // The second pass writes CurrentBatch as text into the matched
                            // WorkBatch_NN property and skips it if it is read-only.
                            foreach (PropertyInfo p in pi1)
                            {
                                try
                                {
                                    PropertyName = p.Name;
                                    if (PropertyName.ToString() == PropertyValueName)
                                    {
                                        if (!p.CanWrite)
                                            continue;
                                        p.SetValue(manualAutoScaleAttribute, ct.CurrentWorkOrder.CurrentBatch.ToString(), null);
                                    }
                                }

                                catch (Exception E)
                                {
                                    throw E;
                                }
                            }
                        }
                        else
                        {
                            UpdateWorkOrderState(ct.CurrentWorkOrder.WorkOrderNo, 3);
                            ct.CurrentWorkOrder.Dispose();
                            ct.NextMeteringJudge();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FileSystem);
            }
        }

        /// <summary>
        /// Uses the same order check and confirmation as Stop. int.Parse(MachineCode) throws on a
        /// non-numeric code, and the failure is logged. The first returned row's id and SortID are
        /// passed with the current order number to SwitchWorkOrder.
        /// </summary>
        private void Insert_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                CustomTemplate ct = (CustomTemplate)PLCStateGrid.Children[0];
                if (ct != null)
                {
                    if (String.IsNullOrEmpty(ct.CurrentWorkOrder.WorkOrderNo))
                    {
                        new WMsgBox("ALARM", Application.Current.FindResource("A0045").ToString()).ShowDialog();
                        return;
                    }

                    if (MessageBox.Show(Application.Current.FindResource("A0046").ToString() + "?", "", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                        return;

                    // The order to move ahead is chosen by GetSwitchWorkOrder for this machine;
                    // with no candidate the operator is told and nothing changes.
                    System.Data.DataTable dt = new AutoScale.BLL.AWS.B_WorkOrder().GetSwitchWorkOrder(int.Parse(MachineCode));
                    // These keep their zero values only on the path that returns early, so
                    // SwitchWorkOrder always gets values from a row.
                    Int32 id = 0;
                    Int32 sortid = 0;
                    if (dt.Rows.Count > 0)
                    {
                        id = int.Parse(dt.Rows[0]["id"].ToString());
                        sortid = int.Parse(dt.Rows[0]["SortID"].ToString());
                    }
                    else
                    {
                        new WMsgBox("ALARM", Application.Current.FindResource("A0044").ToString()).ShowDialog();
                        return;
                    }

                    new AutoScale.BLL.AWS.B_WorkOrder().SwitchWorkOrder(ct.CurrentWorkOrder.WorkOrderNo, id, sortid);

                    // Unlike Stop, a metering order ends with isComplete false and its Batch
                    // unchanged. A non-metering order returns to state 1 rather than 3 before the
                    // next order is judged.
                    if (ct.CurrentWorkOrder.Metering)
                    {
                        ct.CurrentWorkOrder.workOrderEnd = true;
                        ct.CurrentWorkOrder.isComplete = false;
                    }
                    else
                    {
                        UpdateWorkOrderState(ct.CurrentWorkOrder.WorkOrderNo, 1);
                        ct.CurrentWorkOrder.Dispose();
                        ct.NextMeteringJudge();
                    }
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FileSystem);
            }
        }


        /// <summary>
        /// 料桶DoubleClick進入Grid
        /// </summary>
        private void BucketPic_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // BucketDoubleClick is raised only when the template has an order object and something
            // has subscribed. The order number passed may still be empty.
            try
            {
                CustomTemplate ct = (CustomTemplate)PLCStateGrid.Children[0];
                if (ct.CurrentWorkOrder != null)
                {
                    if (BucketDoubleClick != null)
                        BucketDoubleClick(ct.CurrentWorkOrder.WorkOrderNo, BucketNo);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FileSystem);
            }
        }
        #endregion
        #region "WorkOrder Stat"
        /// <summary>
        /// Writes the state on a BackgroundWorker, and database failures there go to the DataBase
        /// log. The completed handler then rereads the schedule for this machine. _BackgroundWorker
        /// is declared before the handlers so that the completed handler can refer to the same
        /// instance.
        /// </summary>
        private void UpdateWorkOrderState(string WorkOrderNo, int state)
        {
            try
            {
                BackgroundWorker _BackgroundWorker = null;
                RunWorkerCompletedEventHandler UpdateWorkOrderStateCompleted = null;
                DoWorkEventHandler UpdateWorkOrderStateWork = new DoWorkEventHandler(delegate(object send, DoWorkEventArgs args)
                {
                    try
                    {
                        b_WorkOrder.UpdateWorkOrderState(WorkOrderNo, state);
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.DataBase);
                    }
                });
                UpdateWorkOrderStateCompleted = new RunWorkerCompletedEventHandler(delegate(object send, RunWorkerCompletedEventArgs args)
                {
                    WorkOrderSechdule_Refresh(MachineCode);
                    _BackgroundWorker.Dispose();
                });
                using (_BackgroundWorker = new BackgroundWorker())
                {
                    _BackgroundWorker.DoWork += UpdateWorkOrderStateWork;
                    _BackgroundWorker.RunWorkerCompleted += UpdateWorkOrderStateCompleted;
                    _BackgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FileSystem);
            }
        }
        #endregion
    }
}
