/*
 * Builds and runs a window with two display rows (Scale_01 and Scale_02) of tank cells and
 * batch-queue cells. On load it starts a one-second clock, fills a six-row work-order list from
 * the database, builds a SystemSetting snapshot from SysteSetting and creates the CustomTemplate
 * variant that FunctionType selects. The template is placed in PLCStateGrid, and its notify
 * objects become the DataContexts for the alarm, buttons, tanks, queues and barcodes. LoadBucket
 * and LoadWorkOrderBatch then generate cells in code that bind to numbered properties of those
 * objects, padding the shorter row so both rows span equal columns. Static B_MainForm events
 * trigger list refreshes, the user-management component wires menus after rendering, and menu and
 * button handlers open modal forms or forward commands to the template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows.Threading;
using System.Threading.Tasks;
using AutoScale.BLL;
using AutoScale.UserControls;
using Common;
using CustomScale;
using CustomScale.Business.Common.SystemManage.SystemClass;
using System.Threading;
using UserAuthority.BLL;
using UserAuthority.DAL;
using UserAuthority.Model;
using static AutoScale.UserControls.uc;
using System.Collections.ObjectModel;
using AutoScale.Business.CustomModel;
using CustomScale.Business.Common.SystemManage.SystemEnum;
using UserAuthority.Common;
using AutoScale.Forms.frmTemplates;
using System.Windows.Media.Animation;
using AutoScale.Business.Common.SystemClass;
using LoadDeviceXml = AutoScale.Business.Common.SystemClass.LoadDeviceXml;
namespace AutoScale
{
    /// <summary>
    /// AutoDoubleMachine.xaml 的交互逻辑
    /// </summary>
    public partial class AutoDoubleMachine : Window
    {

        /// <summary>
        /// Created in Window_Loaded from FunctionType, 1 or 0. Any other value leaves it null,
        /// which is why the event handlers further down test it for null before calling into it;
        /// the function-button handler is the one that reads it directly.
        /// </summary>
        CustomTemplate ct;
        /// <summary>
        /// Backing list for the dddd control. Window_Loaded and WorkOrderSechdule_Refresh both
        /// leave it at exactly six entries, filling unused rows with empty WorkOrderModel objects.
        /// It is changed only on the UI thread: directly during load, and through BeginInvoke
        /// during refresh.
        /// </summary>
        ObservableCollection<WorkOrderModel> ocWorkOrderModel = new ObservableCollection<WorkOrderModel>();

        /// <summary>
        /// Snapshot built once in Window_Loaded. It is shared by the template constructor,
        /// LoadBucket, LoadWorkOrderBatch and Window_Closing, so its EachScaleBucketNum, ScaleNum
        /// and Scale2Num drive every layout calculation in this window.
        /// </summary>
        CustomScale.Business.Common.SystemManage.SystemClass.SystemSetting systemSetting;
        public AutoDoubleMachine()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs once when the window loads, and its order of steps matters. Clock and list loading
        /// start on background tasks. The settings snapshot and the template are built next, and
        /// the template's notify objects are assigned as DataContexts. Only then are tanks and
        /// queues generated, so the new cells inherit those contexts as they join the grids. An
        /// exception skips all later steps and is only logged; a failure before LoadBucket
        /// therefore leaves the tank and queue grids empty.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.ErrorMsg.FontColor = CellFontColor.Red;
                // Prefixes the machine id with '#', e.g. a MachineID of 3 shows as #3.
                this.LineNo.Text = "#" + Common.Mtd.MachineID;

                // Clock loop on a thread-pool task. Dispatcher.Invoke blocks until the UI thread
                // has written the date and the time, and the task then sleeps for one second. The
                // loop has no exit condition, so it runs for as long as the process does.
                Task task = new Task(() =>
                {
                    while (true)
                    {
                        this.GridTime.Dispatcher.Invoke(new Action(() =>
                        {
                            DateTime now = DateTime.Now;
                            this.EquipDate.Text = now.ToString("yyyy/MM/dd");
                            this.EquipTime.Text = now.ToString("HH:mm:ss");
                        }));
                        Thread.Sleep(1000);
                    }
                });
                task.Start();

                // Pads the empty list to six blank rows before it is bound. This lets the list
                // show its full six-row frame before the first database read finishes.
                while (ocWorkOrderModel.Count < 6)
                {
                    ocWorkOrderModel.Add(new WorkOrderModel());
                }

                // ItemsSource is assigned once. Later refreshes clear and refill this same
                // collection rather than replacing it, so the binding never has to be reset.
                this.dddd.ItemsSource = ocWorkOrderModel;

                // Subscriptions to static events. The parameterless refresh marshals its own
                // collection update through BeginInvoke, so it works when the event is raised off
                // the UI thread. The batch update calls the template directly on whatever thread
                // raises UpdateWorkOrderBatch.
                B_MainForm.RefreshWorkOrder += new B_MainForm.ParamEventArgs(() =>
                {
                    this.WorkOrderSechdule_Refresh();
                });

                B_MainForm.UpdateWorkOrderBatch += new B_MainForm.UpdateWorkOrderBatchEventArgs((WorkOderNo, Batch) =>
                {
                    this.WorkOrderSechdule_Refresh(WorkOderNo, Batch);
                });

                //初始化工单列表
                Task task1 = new Task(() =>
                {
                    // First list load runs on a background task so the database query does not
                    // block the window. If the connection flag is false, the error box is shown
                    // through the application dispatcher and the load is skipped, which leaves the
                    // six blank rows in place.
                    if (!Common.Mtd.DatabaseConnectionOK)
                    {

                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            new WMsgBox("ERROR", "Database connection failure").ShowDialog();
                        }));
                        return;
                    }
                    this.WorkOrderSechdule_Refresh();
                });

                task1.Start();

                // EachScaleBucketNum is 1 when FunctionType is 1 and 2 for every other value.
                // Everything LoadBucket computes scales by this count. CommType is fixed at 0
                // here, which Window_Closing reads later.
                systemSetting = new SystemSetting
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
                    CommType = 0
                };

                // Looks up barcode printer entries by exact station name. FirstOrDefault yields
                // null when no entry matches, and that null is passed to the template constructor
                // as it is.
                var PrintBarcode = LoadDeviceXml.newPrintBarcodes.Where(sn => sn.StationName == "MMicroScale01").FirstOrDefault();

                var PrintBarcodeLow = LoadDeviceXml.newPrintBarcodes.Where(sn => sn.StationName == "MMicroScale01Error").FirstOrDefault();

                // FunctionType 1 pairs the single-bucket template with EachScaleBucketNum 1, and 0
                // pairs the two-bucket template with EachScaleBucketNum 2. Any other value leaves
                // ct null, so setting Margin below throws; the catch logs the exception and no
                // tanks or queues are built.
                if (SysteSetting.FunctionType == 1)
                {
                    ct = new DoubleAScaleForABarrels(PrintBarcode, PrintBarcodeLow, systemSetting);
                }
                else if (SysteSetting.FunctionType == 0)
                {
                    ct = new DoubleAScaleForTwoBarrels(PrintBarcode, PrintBarcodeLow, systemSetting);
                }

                ct.Margin = new Thickness(0, 10, 10, 10);

                ct.MaterialStockChange += new CustomTemplate.MaterialStockChangeEventArgs(Machine_MaterialStockChange);
                ct.WorkOrderStateChange += new CustomTemplate.WorkOrderStateChangeEventArgs(Machine_WorkOrderStateChange);
                ct.FormualToChoose += new CustomTemplate.ButtonActionEventArgs(Machine_FormualToChoose);
                ct.WorkOrderBatchChange += new CustomTemplate.WorkOrderBatchChangeEventArgs(Machine_WorkOrderBatchChange);

                // Both tank grids share ct.bucketRealValueNotify, and both queue grids share
                // ct.MeasuringRealValue. The generated cells tell the rows apart only by the
                // number in their binding path, e.g. NO_07, so the numbering in LoadBucket and
                // LoadWorkOrderBatch must stay continuous across the two rows.
                this.ErrorMsg.DataContext = ct.Alarm;
                this.FunBtn.DataContext = ct.MachineParametersNotify;
                this.Scale_01_Tanks.DataContext = ct.bucketRealValueNotify;
                this.Scale_02_Tanks.DataContext = ct.bucketRealValueNotify;
                this.Scale_01_BatchQueue.DataContext = ct.MeasuringRealValue;
                this.Scale_02_BatchQueue.DataContext = ct.MeasuringRealValue;
                this.Barcode.DataContext = ct.BarcodeNotify;
                this.ErrorBarcodeGrid.DataContext = ct.BarcodeNotify;
                this.PLCStateGrid.Children.Add(ct);
                //加载料罐
                LoadBucket(systemSetting);

                //加载配方队列
                LoadWorkOrderBatch(systemSetting);


            }
            catch (Exception ex)
            {
                // Logs under OtherGUI and leaves the window open with whatever setup finished
                // before the exception.
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.OtherGUI);
            }

        }
        /// <summary>
        /// Generates every tank cell for both rows. Each row has a header tank in column 0 whose
        /// labels come from resources, followed by numbered tanks in columns 1 and up. In
        /// two-bucket mode each column holds a stacked pair, with odd i in row 0 and even i in row
        /// 1; otherwise there is one tank per column. Blank tanks pad the shorter row so both rows
        /// span the same number of columns. Errors are logged and leave a partial layout.
        /// </summary>
        private void LoadBucket(SystemSetting systemSetting)
        {

            try
            {
                // Two-bucket mode needs two rows in each tank grid for the stacked pair.
                // Single-bucket mode adds no rows and instead sets the first two rows of
                // BucketWorkOrderGrid to 3* each, so that grid must already define at least two
                // rows.
                if (systemSetting.EachScaleBucketNum == 2)
                {
                    this.Scale_01_Tanks.RowDefinitions.Add(new RowDefinition());
                    this.Scale_01_Tanks.RowDefinitions.Add(new RowDefinition());
                    this.Scale_02_Tanks.RowDefinitions.Add(new RowDefinition());
                    this.Scale_02_Tanks.RowDefinitions.Add(new RowDefinition());
                }
                else
                {
                    this.BucketWorkOrderGrid.RowDefinitions[0].Height = new GridLength(3, GridUnitType.Star);
                    this.BucketWorkOrderGrid.RowDefinitions[1].Height = new GridLength(3, GridUnitType.Star);
                }

                ccTank t;
                // Header for row 1. In two-bucket mode i=0 goes to row 1 and i=1 to row 0, both in
                // column 0. Only the row-0 tank adds a column definition, so the header takes
                // exactly one column in either mode.
                for (int i = 0; i < systemSetting.EachScaleBucketNum; i++)
                {

                    t = new ccTank
                    {
                        OutsideCornerRadius = new CornerRadius(3, 3, 0, 3),
                        InsideCornerRadius = new CornerRadius(1.5),
                        OutsideThickness = new Thickness(2, 2, 0, 2),
                        InsideThickness = new Thickness(2, 2, 1, 2),
                        showBucketImage = Visibility.Collapsed,
                        showBucketLock = Visibility.Collapsed
                    };
                    // The header labels follow resource dictionary entries by key rather than
                    // fixed values, so they update if those entries are replaced.
                    t.SetResourceReference(ccTank.TankNoProperty, "TankNo");
                    t.SetResourceReference(ccTank.MaterialNoProperty, "MaterialCode");
                    t.SetResourceReference(ccTank.MaterialStockProperty, "MaterialStorage");

                    this.Scale_01_Tanks.Children.Add(t);
                    Grid.SetColumn(t, 0);

                    //如果有双仓秤且为偶数
                    if (i % 2 == 0 && systemSetting.EachScaleBucketNum == 2)
                    {
                        // The lower tank gets a top edge of 1 and the upper tank a bottom edge of
                        // 1. Their shared edge therefore totals 2, the same width as the outer
                        // edges.
                        t.OutsideThickness = new Thickness(2, 1, 0, 2);
                        Grid.SetRow(t, 1);

                    }
                    else
                    {
                        if (systemSetting.EachScaleBucketNum == 2)
                        {
                            t.OutsideThickness = new Thickness(2, 2, 0, 1);
                        }
                        else
                        {
                            t.OutsideThickness = new Thickness(2, 2, 0, 2);
                        }
                        // A column definition is added only on this branch, that is for the upper
                        // tank of a pair or for the single tank. This yields one column per column
                        // position.
                        this.Scale_01_Tanks.ColumnDefinitions.Add(new ColumnDefinition());
                        Grid.SetRow(t, 0);
                    }

                }

                // Header for row 2. It follows the same layout as row 1 but uses yellow and blue
                // brushes and outer edges of 4 instead of 2. The edge between the stacked tanks is
                // 2 + 2 = 4.
                for (int i = 0; i < systemSetting.EachScaleBucketNum; i++)
                {

                    t = new ccTank
                    {
                        OutsideCornerRadius = new CornerRadius(3, 3, 0, 3),
                        InsideCornerRadius = new CornerRadius(1.5),
                        OutsideThickness = new Thickness(4, 4, 0, 4),
                        InsideThickness = new Thickness(2, 2, 1, 2),
                        OutsideBrush = new SolidColorBrush(System.Windows.Media.Colors.Yellow),
                        InsideBrush = new SolidColorBrush(System.Windows.Media.Colors.Blue),
                        showBucketImage = Visibility.Collapsed,
                        showBucketLock = Visibility.Collapsed
                    };
                    t.SetResourceReference(ccTank.TankNoProperty, "TankNo");
                    t.SetResourceReference(ccTank.MaterialNoProperty, "MaterialCode");
                    t.SetResourceReference(ccTank.MaterialStockProperty, "MaterialStorage");

                    this.Scale_02_Tanks.Children.Add(t);
                    Grid.SetColumn(t, 0);

                    //如果有双仓秤且为偶数
                    if (i % 2 == 0 && systemSetting.EachScaleBucketNum == 2)
                    {
                        t.OutsideThickness = new Thickness(4, 2, 0, 4);
                        Grid.SetRow(t, 1);
                    }
                    else
                    {
                        if (systemSetting.EachScaleBucketNum == 2)
                        {
                            t.OutsideThickness = new Thickness(4, 4, 0, 2);
                        }
                        else
                        {
                            t.OutsideThickness = new Thickness(4, 4, 0, 4);
                        }
                        this.Scale_02_Tanks.ColumnDefinitions.Add(new ColumnDefinition());
                        Grid.SetRow(t, 0);
                    }

                }


                int CutPadding = systemSetting.ScaleNum + 1 - systemSetting.Scale2Num;

                //下面为空位补全数量
                int NullScale = CutPadding > 0 ? 0 : Math.Abs(CutPadding);

                //加载第一种原料罐
                for (int i = 1; i <= (systemSetting.ScaleNum + 1 + NullScale) * systemSetting.EachScaleBucketNum; i++)
                {
                    // Row 1 loop, which runs (ScaleNum + 1 + NullScale) * EachScaleBucketNum
                    // times. Example: ScaleNum 3 with two buckets and no padding runs i from 1 to
                    // 8, spread across columns 1 to 4.
                    t = new ccTank
                    {
                        OutsideCornerRadius = new CornerRadius(3, 3, 3, 3),
                        InsideCornerRadius = new CornerRadius(1.5),
                        OutsideThickness = new Thickness(2, 2, 0, 2),
                        InsideThickness = new Thickness(2, 2, 1, 2),

                        showBucketImage = Visibility.Collapsed,
                        showBucketLock = Visibility.Collapsed
                    };

                    // Every generated tank, blank or bound, is wired to ccTitle_ccClick. That
                    // handler returns early when the bucket number or the work order number is
                    // blank.
                    t.ccClick += ccTitle_ccClick;
                    // In two-bucket mode i is rounded up to the end of its pair, then compared
                    // with the bound count ScaleNum * EachScaleBucketNum; tanks beyond it stay
                    // blank. Example: ScaleNum 3 with two buckets, so i=6 maps to 6 and is bound,
                    // while i=7 maps to 8 > 6 and stays blank. Column ScaleNum + 1 of this row is
                    // therefore always blank, like any padding after it.
                    if ((systemSetting.EachScaleBucketNum == 2 ? (int)Math.Ceiling((double)i / 2) * 2 : i) > systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)
                    {

                    }
                    else
                    {
                        t.showBucketImage = Visibility.Visible;

                        // Each binding path puts i in two digits, e.g. i=7 gives
                        // BucketRealTimeValueNotify_NO_07, and resolves against the tank grid's
                        // DataContext set in Window_Loaded. From i=100 the format prints three
                        // digits.
                        t.SetBinding(ccTank.LowLevelProperty, string.Format("BucketRealTimeValueNotify_NO_{0:00}.LowLevel", i));
                        t.SetBinding(ccTank.MaterialNoProperty, string.Format("BucketRealTimeValueNotify_NO_{0:00}.MaterialNo", i));
                        t.SetBinding(ccTank.MeasurementProperty, string.Format("BucketRealTimeValueNotify_NO_{0:00}.MeasuringFlag", i));
                        t.SetBinding(ccTank.showBucketLockProperty, string.Format("BucketRealTimeValueNotify_NO_{0:00}.showBucketLock", i));
                        t.SetBinding(ccTank.BucketUnLockProperty, string.Format("BucketRealTimeValueNotify_NO_{0:00}.BucketNoLock", i));
                        t.SetBinding(ccTank.MaterialStockProperty, string.Format("BucketRealTimeValueNotify_NO_{0:00}.BucketNoStock", i));
                        t.SetBinding(ccTank.BucketTypeProperty, string.Format("BucketRealTimeValueNotify_NO_{0:00}.BucketType", i));
                        t.SetBinding(ccTank.WorkOrderNOProperty, string.Format("BucketRealTimeValueNotify_NO_{0:00}.WorkOrderNO", i));

                        // TankNo is set only on bound tanks, so blank padding tanks carry no
                        // number of their own.
                        t.TankNo = i.ToString();
                    }

                    this.Scale_01_Tanks.Children.Add(t);

                    // The column is ceil(i/2) in two-bucket mode, so i=5 and i=6 share column 3.
                    // In single-bucket mode the column is i itself. Column 0 is kept for the
                    // header.
                    Grid.SetColumn(t, systemSetting.EachScaleBucketNum == 2 ? (int)Math.Ceiling((double)i / 2) : i);


                    //如果有双仓秤且为偶数
                    if (i % 2 == 0 && systemSetting.EachScaleBucketNum == 2)
                    {
                        // The pair-rounded index equals the loop's upper bound only for tanks in
                        // the last column, e.g. i=7 and i=8 when the bound is 8. Those tanks get a
                        // right edge of 2, while inner tanks get 0, so the row is closed on the
                        // right exactly once.
                        if ((systemSetting.EachScaleBucketNum == 2 ? (int)Math.Ceiling((double)i / 2) * 2 : i) == (systemSetting.ScaleNum + 1 + NullScale) * systemSetting.EachScaleBucketNum)
                        {
                            t.OutsideThickness = new Thickness(0, 1, 2, 2);
                        }
                        else
                        {
                            t.OutsideThickness = new Thickness(0, 1, 0, 2);
                        }

                        Grid.SetRow(t, 1);

                    }
                    else
                    {
                        // This branch holds the upper tank of a pair, or every tank in
                        // single-bucket mode. In two-bucket mode its bottom edge is 1, to pair
                        // with the lower tank's top edge of 1, and it adds the column definition
                        // for its position.
                        if ((systemSetting.EachScaleBucketNum == 2 ? (int)Math.Ceiling((double)i / 2) * 2 : i) == (systemSetting.ScaleNum + 1 + NullScale) * systemSetting.EachScaleBucketNum)
                        {
                            if (systemSetting.EachScaleBucketNum == 2)
                            {
                                t.OutsideThickness = new Thickness(0, 2, 2, 1);
                            }
                            else
                            { t.OutsideThickness = new Thickness(0, 2, 2, 2); }
                        }
                        else
                        {

                            if (systemSetting.EachScaleBucketNum == 2)
                            {
                                t.OutsideThickness = new Thickness(0, 2, 0, 1);
                            }
                            else
                            { t.OutsideThickness = new Thickness(0, 2, 0, 2); }
                        }


                        this.Scale_01_Tanks.ColumnDefinitions.Add(new ColumnDefinition());
                        Grid.SetRow(t, 0);
                    }

                }

                // Row 2 is padded only when CutPadding is positive. Example: ScaleNum 3 and
                // Scale2Num 2 give 2, so row 2 runs (2 + 2) * EachScaleBucketNum tanks: the first
                // 2 * EachScaleBucketNum are bound and the rest are blank, matching row 1's 4
                // columns.
                NullScale = CutPadding < 0 ? 0 : Math.Abs(CutPadding);
                //加载第二种原料罐
                for (int i = 1; i <= (systemSetting.Scale2Num + NullScale) * systemSetting.EachScaleBucketNum; i++)
                {
                    t = new ccTank
                    {
                        OutsideCornerRadius = new CornerRadius(3, 3, 3, 3),
                        InsideCornerRadius = new CornerRadius(1.5),
                        OutsideThickness = new Thickness(4, 4, 0, 4),
                        InsideThickness = new Thickness(2, 2, 1, 2),

                        showBucketImage = Visibility.Collapsed,
                        showBucketLock = Visibility.Collapsed,
                        OutsideBrush = new SolidColorBrush(System.Windows.Media.Colors.Yellow),
                        InsideBrush = new SolidColorBrush(System.Windows.Media.Colors.Blue)
                    };

                    t.ccClick += ccTitle_ccClick;
                    // Uses the same pair rounding as row 1, compared against Scale2Num *
                    // EachScaleBucketNum instead.
                    if ((systemSetting.EachScaleBucketNum == 2 ? (int)Math.Ceiling((double)i / 2) * 2 : i) > systemSetting.Scale2Num * systemSetting.EachScaleBucketNum)
                    {

                    }
                    else
                    {
                        // Row 2's tank numbers continue right after row 1's bound tanks, offset by
                        // ScaleNum * EachScaleBucketNum. Example: ScaleNum 3 with two buckets
                        // makes row 2's i=1 tank number 7, bound to NO_07. Row 1's blank column
                        // does not use up any numbers.
                        t.TankNo = (i + systemSetting.ScaleNum * systemSetting.EachScaleBucketNum).ToString();
                        t.showBucketImage = Visibility.Visible;
                        t.SetBinding(ccTank.LowLevelProperty, string.Format("BucketRealTimeValueNotify_NO_{0:00}.LowLevel", i + systemSetting.ScaleNum * systemSetting.EachScaleBucketNum));
                        t.SetBinding(ccTank.MaterialNoProperty, string.Format("BucketRealTimeValueNotify_NO_{0:00}.MaterialNo", i + systemSetting.ScaleNum * systemSetting.EachScaleBucketNum));
                        t.SetBinding(ccTank.MeasurementProperty, string.Format("BucketRealTimeValueNotify_NO_{0:00}.MeasuringFlag", i + systemSetting.ScaleNum * systemSetting.EachScaleBucketNum));
                        t.SetBinding(ccTank.showBucketLockProperty, string.Format("BucketRealTimeValueNotify_NO_{0:00}.showBucketLock", i + systemSetting.ScaleNum * systemSetting.EachScaleBucketNum));
                        t.SetBinding(ccTank.BucketUnLockProperty, string.Format("BucketRealTimeValueNotify_NO_{0:00}.BucketNoLock", i + systemSetting.ScaleNum * systemSetting.EachScaleBucketNum));
                        t.SetBinding(ccTank.MaterialStockProperty, string.Format("BucketRealTimeValueNotify_NO_{0:00}.BucketNoStock", i + systemSetting.ScaleNum * systemSetting.EachScaleBucketNum));
                        t.SetBinding(ccTank.BucketTypeProperty, string.Format("BucketRealTimeValueNotify_NO_{0:00}.BucketType", i + systemSetting.ScaleNum * systemSetting.EachScaleBucketNum));
                        t.SetBinding(ccTank.WorkOrderNOProperty, string.Format("BucketRealTimeValueNotify_NO_{0:00}.WorkOrderNO", i + systemSetting.ScaleNum * systemSetting.EachScaleBucketNum));
                    }

                    this.Scale_02_Tanks.Children.Add(t);

                    // Same column rule as row 1: ceil(i/2) for pairs, or i for single tanks, with
                    // column 0 left to the header.
                    Grid.SetColumn(t, systemSetting.EachScaleBucketNum == 2 ? (int)Math.Ceiling((double)i / 2) : i);


                    //如果有双仓秤且为偶数
                    if (i % 2 == 0 && systemSetting.EachScaleBucketNum == 2)
                    {
                        // Row 2 uses edges of 4 and a stacked split of 2 + 2. Only the last column
                        // gets a right edge of 4.
                        if ((systemSetting.EachScaleBucketNum == 2 ? (int)Math.Ceiling((double)i / 2) * 2 : i) == (systemSetting.Scale2Num + NullScale) * systemSetting.EachScaleBucketNum)
                        {
                            t.OutsideThickness = new Thickness(0, 2, 4, 4);
                        }
                        else
                        {
                            t.OutsideThickness = new Thickness(0, 2, 0, 4);
                        }

                        Grid.SetRow(t, 1);

                    }
                    else
                    {
                        if ((systemSetting.EachScaleBucketNum == 2 ? (int)Math.Ceiling((double)i / 2) * 2 : i) == (systemSetting.Scale2Num + NullScale) * systemSetting.EachScaleBucketNum)
                        {
                            if (systemSetting.EachScaleBucketNum == 2)
                            {
                                t.OutsideThickness = new Thickness(0, 4, 4, 2);
                            }
                            else
                            {
                                t.OutsideThickness = new Thickness(0, 4, 4, 4);
                            }

                        }
                        else
                        {
                            if (systemSetting.EachScaleBucketNum == 2)
                            {
                                t.OutsideThickness = new Thickness(0, 4, 0, 2);
                            }
                            else
                            {
                                t.OutsideThickness = new Thickness(0, 4, 0, 4);
                            }

                        }
                        this.Scale_02_Tanks.ColumnDefinitions.Add(new ColumnDefinition());
                        Grid.SetRow(t, 0);
                    }

                }



            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.OtherGUI);
            }

        }

        /// <summary>
        /// Builds the batch-queue cells. Row 1 has a header in column 0 labelled from resources,
        /// then ScaleNum + 1 bound cells plus padding. Row 2's header is itself bound to slot
        /// ScaleNum + 2 and is followed by Scale2Num bound cells plus padding. Slot numbers run on
        /// without gaps: ScaleNum 3 and Scale2Num 2 give row 1 NO_01 to NO_04, row 2's header NO_05
        /// and row 2's cells NO_06 and NO_07.
        /// </summary>
        private void LoadWorkOrderBatch(SystemSetting systemSetting)
        {

            try
            {
                ccBatchQueue batchQueue = new ccBatchQueue
                {
                    TopOutsideCornerRadius = new CornerRadius(3),
                    TopInsideCornerRadius = new CornerRadius(1.5),
                    TopOutsideThickness = new Thickness(2, 2, 0, 2),
                    TopInsideThickness = new Thickness(2, 2, 1, 2),
                    BottomOutsideCornerRadius = new CornerRadius(3),
                    BottomInsideCornerRadius = new CornerRadius(1.5),
                    BottomOutsideThickness = new Thickness(2, 2, 0, 2),
                    BottomInsideThickness = new Thickness(2, 2, 1, 2)

                };
                // The row 1 header shows resource text in each field instead of bound values; it
                // acts as the labels for the cells to its right.
                batchQueue.SetResourceReference(ccBatchQueue.SettingValueProperty, "SettingValue");
                batchQueue.SetResourceReference(ccBatchQueue.ScaleRealValueProperty, "RealTimeValue");
                batchQueue.SetResourceReference(ccBatchQueue.WorkOrderNoProperty, "WorkOrder");
                batchQueue.SetResourceReference(ccBatchQueue.BatchProperty, "ExecutingBatch");
                batchQueue.SetResourceReference(ccBatchQueue.SetTotalValueProperty, "SettingTotalValue");
                batchQueue.SetResourceReference(ccBatchQueue.ActualTotalValueProperty, "ActualTotalValue");



                batchQueue.ForegroundRow = new SolidColorBrush(System.Windows.Media.Colors.White);
                batchQueue.ForegroundRow2 = new SolidColorBrush(System.Windows.Media.Colors.White);
                batchQueue.ForegroundRow3 = new SolidColorBrush(System.Windows.Media.Colors.White);
                batchQueue.ForegroundRow4 = new SolidColorBrush(System.Windows.Media.Colors.White);
                batchQueue.ForegroundRow5 = new SolidColorBrush(System.Windows.Media.Colors.White);
                batchQueue.ForegroundRow6 = new SolidColorBrush(System.Windows.Media.Colors.White);



                // Column 0 of this grid belongs to the header, and the loop below adds one column
                // per cell.
                this.Scale_01_BatchQueue.ColumnDefinitions.Add(new ColumnDefinition());

                this.Scale_01_BatchQueue.Children.Add(batchQueue);
                Grid.SetRow(batchQueue, 0);
                Grid.SetColumn(batchQueue, 0);


                // Uses the same padding rule as LoadBucket, so each queue row gets the same column
                // count as its tank row: the shorter row is padded by |CutPadding|.
                int CutPadding = systemSetting.ScaleNum + 1 - systemSetting.Scale2Num;

                //下面为空位补全数量
                int NullScale = CutPadding > 0 ? 0 : Math.Abs(CutPadding);


                // Unlike the tank row, all ScaleNum + 1 cells here are bound, because the check is
                // i <= ScaleNum + 1. Only larger i are padding.
                for (int i = 1; i <= systemSetting.ScaleNum + 1 + NullScale; i++)
                {
                    batchQueue = new ccBatchQueue
                    {
                        TopOutsideCornerRadius = new CornerRadius(3),
                        TopInsideCornerRadius = new CornerRadius(1.5),
                        TopInsideThickness = new Thickness(1, 2, 1, 2),
                        BottomOutsideCornerRadius = new CornerRadius(3),
                        BottomInsideCornerRadius = new CornerRadius(1.5),
                        BottomInsideThickness = new Thickness(1.2)

                    };
                    this.Scale_01_BatchQueue.ColumnDefinitions.Add(new ColumnDefinition());
                    this.Scale_01_BatchQueue.Children.Add(batchQueue);

                    if (i <= systemSetting.ScaleNum + 1)
                    {
                        if (NullScale == 0 && i == systemSetting.ScaleNum + 1)
                        {
                            batchQueue.BottomOutsideThickness = new Thickness(0, 2, 2, 2);
                            batchQueue.TopOutsideThickness = new Thickness(0, 2, 2, 2);
                        }
                        else
                        {
                            batchQueue.TopOutsideThickness = new Thickness(0, 2, 0, 2);
                            batchQueue.BottomOutsideThickness = new Thickness(0, 2, 0, 2);

                        }

                        // Binds to the template's measuring slot numbered by i in two digits, e.g.
                        // i=4 gives MeasuringScaleRealValue_NO_04.
                        batchQueue.SetBinding(ccBatchQueue.WorkOrderNoProperty, string.Format("MeasuringScaleRealValue_NO_{0:00}.WorkOrderNo", i));
                        batchQueue.SetBinding(ccBatchQueue.BatchProperty, string.Format("MeasuringScaleRealValue_NO_{0:00}.Batch", i));
                        batchQueue.SetBinding(ccBatchQueue.SetTotalValueProperty, string.Format("MeasuringScaleRealValue_NO_{0:00}.SetTotalValue", i));
                        batchQueue.SetBinding(ccBatchQueue.ActualTotalValueProperty, string.Format("MeasuringScaleRealValue_NO_{0:00}.ActualTotalValue", i));
                        batchQueue.SetBinding(ccBatchQueue.ScaleRealValueProperty, string.Format("MeasuringScaleRealValue_NO_{0:00}.ScaleRealValue", i));
                        batchQueue.SetBinding(ccBatchQueue.SettingValueProperty, string.Format("MeasuringScaleRealValue_NO_{0:00}.SetValue", i));

                    }
                    else
                    {
                        if (i == systemSetting.ScaleNum + 1 + NullScale)
                        {
                            batchQueue.BottomOutsideThickness = new Thickness(0, 2, 2, 2);
                            batchQueue.TopOutsideThickness = new Thickness(0, 2, 2, 2);
                        }
                        else
                        {
                            batchQueue.TopOutsideThickness = new Thickness(0, 2, 0, 2);
                            batchQueue.BottomOutsideThickness = new Thickness(0, 2, 0, 2);
                        }
                    }

                    Grid.SetRow(batchQueue, 0);
                    Grid.SetColumn(batchQueue, i);
                }

                //第二条线

                batchQueue = new ccBatchQueue
                {
                    TopOutsideCornerRadius = new CornerRadius(3),
                    TopInsideCornerRadius = new CornerRadius(1.5),
                    TopOutsideThickness = new Thickness(4, 4, 0, 4),
                    TopInsideThickness = new Thickness(2, 2, 1, 2),

                    BottomOutsideCornerRadius = new CornerRadius(3),
                    BottomInsideCornerRadius = new CornerRadius(1.5),
                    BottomOutsideThickness = new Thickness(4, 4, 0, 4),
                    BottomInsideThickness = new Thickness(2, 2, 1, 2),
                    TopOutsideBrush = new SolidColorBrush(Colors.Yellow),
                    TopInsideBrush = new SolidColorBrush(Colors.Blue),
                    BottomOutsideBrush = new SolidColorBrush(Colors.Yellow),
                    BottomInsideBrush = new SolidColorBrush(Colors.Blue),
                };
                // The row 2 header binds to slot ScaleNum + 2, the first number after row 1's
                // ScaleNum + 1 bound cells. Its fields therefore show live values rather than
                // labels.
                batchQueue.SetBinding(ccBatchQueue.WorkOrderNoProperty, string.Format("MeasuringScaleRealValue_NO_{0:00}.WorkOrderNo", systemSetting.ScaleNum + 2));
                batchQueue.SetBinding(ccBatchQueue.BatchProperty, string.Format("MeasuringScaleRealValue_NO_{0:00}.Batch", systemSetting.ScaleNum + 2));
                batchQueue.SetBinding(ccBatchQueue.SetTotalValueProperty, string.Format("MeasuringScaleRealValue_NO_{0:00}.SetTotalValue", systemSetting.ScaleNum + 2));
                batchQueue.SetBinding(ccBatchQueue.ActualTotalValueProperty, string.Format("MeasuringScaleRealValue_NO_{0:00}.ActualTotalValue", systemSetting.ScaleNum + 2));
                batchQueue.SetBinding(ccBatchQueue.ScaleRealValueProperty, string.Format("MeasuringScaleRealValue_NO_{0:00}.ScaleRealValue", systemSetting.ScaleNum + 2));
                batchQueue.SetBinding(ccBatchQueue.SettingValueProperty, string.Format("MeasuringScaleRealValue_NO_{0:00}.SetValue", systemSetting.ScaleNum + 2));

                this.Scale_02_BatchQueue.ColumnDefinitions.Add(new ColumnDefinition());
                this.Scale_02_BatchQueue.Children.Add(batchQueue);

                Grid.SetRow(batchQueue, 0);

                Grid.SetColumn(batchQueue, 0);

                //下面为空位补全数量
                NullScale = CutPadding < 0 ? 0 : Math.Abs(CutPadding);


                // Row 2 cells, padded by |CutPadding| only when CutPadding is positive. The slot
                // number is i + 2 + ScaleNum, which skips the header's slot ScaleNum + 2; e.g.
                // ScaleNum 3 makes i=1 bind to NO_06.
                for (int i = 1; i <= systemSetting.Scale2Num + NullScale; i++)
                {
                    batchQueue = new ccBatchQueue
                    {
                        TopOutsideCornerRadius = new CornerRadius(3),
                        TopInsideCornerRadius = new CornerRadius(1.5),
                        TopInsideThickness = new Thickness(1, 2, 1, 2),

                        TopOutsideBrush = new SolidColorBrush(Colors.Yellow),
                        TopInsideBrush = new SolidColorBrush(Colors.Blue),
                        BottomOutsideCornerRadius = new CornerRadius(3),
                        BottomInsideCornerRadius = new CornerRadius(1.5),
                        BottomInsideThickness = new Thickness(1.2),

                        BottomOutsideBrush = new SolidColorBrush(Colors.Yellow),
                        BottomInsideBrush = new SolidColorBrush(Colors.Blue),

                    };
                    this.Scale_02_BatchQueue.ColumnDefinitions.Add(new ColumnDefinition());
                    this.Scale_02_BatchQueue.Children.Add(batchQueue);

                    if (i <= systemSetting.Scale2Num)
                    {
                        // Uses the same right-edge rule as row 1 with widths of 4. The last bound
                        // cell closes the row only when NullScale is 0.
                        if (NullScale == 0 && i == systemSetting.Scale2Num)
                        {
                            batchQueue.BottomOutsideThickness = new Thickness(0, 4, 4, 4);
                            batchQueue.TopOutsideThickness = new Thickness(0, 4, 4, 4);
                        }
                        else
                        {
                            batchQueue.TopOutsideThickness = new Thickness(0, 4, 0, 4);
                            batchQueue.BottomOutsideThickness = new Thickness(0, 4, 0, 4);
                        }
                        batchQueue.SetBinding(ccBatchQueue.WorkOrderNoProperty, string.Format("MeasuringScaleRealValue_NO_{0:00}.WorkOrderNo", i + 2 + systemSetting.ScaleNum));
                        batchQueue.SetBinding(ccBatchQueue.BatchProperty, string.Format("MeasuringScaleRealValue_NO_{0:00}.Batch", i + 2 + systemSetting.ScaleNum));
                        batchQueue.SetBinding(ccBatchQueue.SetTotalValueProperty, string.Format("MeasuringScaleRealValue_NO_{0:00}.SetTotalValue", i + 2 + systemSetting.ScaleNum));
                        batchQueue.SetBinding(ccBatchQueue.ActualTotalValueProperty, string.Format("MeasuringScaleRealValue_NO_{0:00}.ActualTotalValue", i + 2 + systemSetting.ScaleNum));
                        batchQueue.SetBinding(ccBatchQueue.ScaleRealValueProperty, string.Format("MeasuringScaleRealValue_NO_{0:00}.ScaleRealValue", i + 2 + systemSetting.ScaleNum));
                        batchQueue.SetBinding(ccBatchQueue.SettingValueProperty, string.Format("MeasuringScaleRealValue_NO_{0:00}.SetValue", i + 2 + systemSetting.ScaleNum));
                    }
                    else
                    {
                        // Among padding cells, only the final one, at i = Scale2Num + NullScale,
                        // draws the right edge of 4.
                        if (i == systemSetting.Scale2Num + NullScale)
                        {
                            batchQueue.BottomOutsideThickness = new Thickness(0, 4, 4, 4);
                            batchQueue.TopOutsideThickness = new Thickness(0, 4, 4, 4);
                        }
                        else
                        {
                            batchQueue.TopOutsideThickness = new Thickness(0, 4, 0, 4);
                            batchQueue.BottomOutsideThickness = new Thickness(0, 4, 0, 4);
                        }
                    }

                    Grid.SetRow(batchQueue, 0);
                    Grid.SetColumn(batchQueue, i);



                }



            }
            catch (Exception ex)
            {
                // Logs the exception; the queue grids keep whatever cells were added before it.
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.OtherGUI);
            }

        }


        /// <summary>
        /// Forwards a work order and batch to the template with true as the last argument, and does
        /// nothing while the template is null. It is reached from the static UpdateWorkOrderBatch
        /// event on the thread that raises that event.
        /// </summary>
        private void WorkOrderSechdule_Refresh(string WorkOrderNo, int Batch)
        {
            if (ct != null)
            {
                ct.UpdateWorkOrderBatch(WorkOrderNo, Batch, true);
            }
        }
        /// <summary>
        /// Reloads the six-row list. It checks the connection flag, reads the work-order table on
        /// the calling thread, then posts the rebuild to this window's dispatcher with BeginInvoke
        /// and returns without waiting. It is called from the load task and from the static
        /// RefreshWorkOrder event, so it may run off the UI thread.
        /// </summary>
        private void WorkOrderSechdule_Refresh()
        {
            try
            {
                if (!Common.Mtd.DatabaseConnectionOK)
                {

                    // Dispatcher.Invoke blocks the caller until the modal box is closed, so a
                    // background caller waits for the user before returning.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        new WMsgBox("ERROR", "Database connection failure").ShowDialog();
                    }));
                    return;
                }

                // This local is named B_MainForm like the class, so within this method the name
                // refers to the instance. The static events subscribed in Window_Loaded are
                // unaffected.
                B_MainForm B_MainForm = new B_MainForm();
                DataTable dt = B_MainForm.GetWorkOrderList();
                this.Dispatcher.BeginInvoke(new Action(() =>
                {

                    // The collection is cleared and refilled inside the dispatched block. Rows
                    // after the sixth are ignored, and SerialNo is 1-based, so table row 0 shows
                    // as 1.
                    ocWorkOrderModel.Clear();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (i < 6)
                        {
                            // Reads the WorkOrderNo, FormulaCode, BatchNum and OrderState columns;
                            // BatchNum must parse as an integer. OrderState "3" gives white text,
                            // "2" gives RGB(18,250,177), and any other value, including empty,
                            // gives RGB(230,146,4). This block runs later on the UI thread,
                            // outside this method's try/catch.
                            ocWorkOrderModel.Add(new WorkOrderModel
                            {
                                SerialNo = i + 1,
                                WorkOrderNo = dt.Rows[i]["WorkOrderNo"].ToString(),
                                FormulaNo = dt.Rows[i]["FormulaCode"].ToString(),
                                Batch = int.Parse(dt.Rows[i]["BatchNum"].ToString()),
                                ForegroundColor = dt.Rows[i]["OrderState"].ToString() == "3"
                                ? new SolidColorBrush(Colors.White)
                                : dt.Rows[i]["OrderState"].ToString() == "2"
                                ? new SolidColorBrush(System.Windows.Media.Color.FromRgb(18, 250, 177))
                                : new SolidColorBrush(System.Windows.Media.Color.FromRgb(230, 146, 4)),
                            });


                        }
                    }

                    // Tops the list up to six rows when the table has fewer, e.g. reading 2 rows
                    // adds 4 blank entries.
                    while (ocWorkOrderModel.Count < 6)
                    {
                        ocWorkOrderModel.Add(new WorkOrderModel());
                    }
                }));

            }
            catch (Exception ex)
            {
                // Logs under the WorkOrder category. When the read fails before the dispatch, the
                // list keeps its previous contents.
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.WorkOrder);
            }
        }

        private void Machine_WorkOrderBatchChange(string workOrderNo, int Batch)
        {

        }

        private void Machine_FormualToChoose(object obj)
        {

        }

        private void Machine_WorkOrderStateChange(object obj)
        {

        }

        private void Machine_MaterialStockChange(object obj)
        {

        }



        /// <summary>
        /// Runs after the window first renders and does nothing in the designer. It hands deleg1 to
        /// the user-management component as both the auth-check and the auth-init callback, loads
        /// the menu through Menu1.MenuLoad and then starts the login. Menu visibility is adjusted
        /// after the login call returns.
        /// </summary>
        private void WindowRendered(object sender, EventArgs e)
        {
            try
            {
                if (!DesignerProperties.GetIsInDesignMode(this))
                {

                    B_Api b_Api = new B_Api();
                    //用户管理组件 通过 设置用户管理权限验证委托来实现与软件的交互
                    b_Api.SetFormAuthCheckDelegentEvent(deleg1);
                    //用户管理组件 通过 初始化用户管理菜单事件来实现
                    b_Api.SetFormAuthInitDelegentEvent(deleg1);
                    //调用用户管理组件的加载菜单的方法
                    this.Menu1.MenuLoad();
                    //调用用户管理组件的用户登录方法
                    b_Api.Login();

                    //增加工单要不要管理员清班的权限
                    MenuItem menuItem = b_Api.GetMenu("M007");

                    // FoolProofing decides which of two menu entries is visible: M007 only when it
                    // is on, and M041 only when it is off, so exactly one of them shows when both
                    // exist. A menu entry that GetMenu does not find is skipped.
                    if (menuItem != null)
                    {
                        menuItem.Visibility = Common.Mtd.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
                    }


                    //增加该权限后则将手动强制完成的权限备注掉
                    MenuItem menuItem4 = b_Api.GetMenu("M041");

                    if (menuItem4 != null)
                    {
                        menuItem4.Visibility = Common.Mtd.FoolProofing ? Visibility.Collapsed : Visibility.Visible;
                    }




                }

            }
            catch (Exception ex)
            {
                // Errors here are shown to the user as the full exception text instead of being
                // logged.
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Callback for the user-management component. It reads the authorizations listed for menu
        /// M037 and scans their AuthNo values, trimmed of surrounding whitespace, for "Reset",
        /// "Switch" and "Finish"; each scan stops at its first match. Exceptions are rethrown with
        /// their original stack trace to the component that invoked the callback.
        /// </summary>
        private void deleg1(string[] p)
        {
            try
            {
                B_Api b_Api = new B_Api();

                List<AuthModel> listAuthModel = b_Api.GetAuthByMenuNo("M037");//物料管理

                bool Reset = false;
                foreach (AuthModel item in listAuthModel)//重置按钮功能（此项已无效）
                {
                    if (item.AuthNo.Trim() == "Reset")
                    {
                        Reset = true;
                        break;
                    }
                }
                Reset = false;
                bool Switch = false;
                foreach (AuthModel item in listAuthModel)//转换按钮功能
                {
                    if (item.AuthNo.Trim() == "Switch")
                    {
                        Switch = true;
                        break;
                    }
                }
                Switch = false;
                bool Finish = false;
                foreach (AuthModel item in listAuthModel)//强制完成工单按钮
                {
                    if (item.AuthNo.Trim() == "Finish")
                    {
                        Finish = true;
                        break;
                    }
                }

            }
            catch
            {

                throw;
            }
        }

        /// <summary>
        /// Dispatches a menu code to its action. Many codes open a modal form, some codes do
        /// nothing, and others change language, open configuration through the template, or log in
        /// and out. Forms that change bucket or stock data get a doDelegCommon callback that makes
        /// the template reload that data. Any exception is shown as its full text in a message box.
        /// </summary>
        private void MenuClickEvent(string pMenuNo, List<AuthModel> pListAuth)
        {
            try
            {
                B_Api b_Api = new B_Api();
                switch (pMenuNo)
                {


                    case "M001":
                        break;
                    case "M003"://料罐管理
                        AutoScale.Forms.frm_MaterialAndBucket frm_MaterialAndBucket = new AutoScale.Forms.frm_MaterialAndBucket();
                        frm_MaterialAndBucket.listAuthModel = pListAuth;
                        // When the form invokes its callback, the template reloads bucket data
                        // through GetMaterialBucket; a null template skips the reload.
                        frm_MaterialAndBucket.doDelegCommon += delegate (string[] p)
                        {
                            if (ct != null)
                            {
                                ct.GetMaterialBucket();
                            }
                        };
                        frm_MaterialAndBucket.ShowDialog();
                        break;
                    case "M004"://配方管理
                        AutoScale.Forms.frm_Formula frm_Formula = new AutoScale.Forms.frm_Formula();
                        frm_Formula.ShowDialog();
                        break;
                    case "M005"://退出系统
                        Application.Current.MainWindow.Close();
                        break;
                    case "M006":
                        break;
                    case "M007": //物料条码对照
                        AutoScale.Forms.frm_MaterialBarcode frm_MaterialBarcode = new AutoScale.Forms.frm_MaterialBarcode();
                        frm_MaterialBarcode.ShowDialog();
                        break;
                    case "M008"://料罐调整
                        AutoScale.Forms.frm_BucketStockAdjust frm_BucketStockAdjust = new AutoScale.Forms.frm_BucketStockAdjust();
                        // This stock form, like the one under M041, gets a callback that reloads
                        // stock through ON_CM_GetMaterialStock(false).
                        frm_BucketStockAdjust.doDelegCommon += delegate (string[] p)
                        {
                            if (ct != null)
                            {
                                ct.ON_CM_GetMaterialStock(false);
                            }
                        };
                        frm_BucketStockAdjust.ShowDialog();
                        break;
                    case "M009":
                        break;
                    case "M010"://工单录入
                        AutoScale.Forms.frm_WorkOrder frm_WorkOrder = new AutoScale.Forms.frm_WorkOrder();
                        frm_WorkOrder.ShowDialog();
                        break;
                    case "M011"://工单完成
                        AutoScale.Forms.frm_FinishWorkOrder frm_FinishWorkOrder = new AutoScale.Forms.frm_FinishWorkOrder();
                        frm_FinishWorkOrder.ShowDialog();
                        break;
                    case "M012":
                        break;
                    case "M013"://称重记录
                        AutoScale.Forms.frm_Rpt_WeighingRecord frm_Rpt_WeighingRecord = new AutoScale.Forms.frm_Rpt_WeighingRecord();
                        frm_Rpt_WeighingRecord.ShowDialog();
                        break;
                    case "M014"://称重条码
                        AutoScale.Forms.frm_WeighingBarcode frm_WeighingBarcode = new AutoScale.Forms.frm_WeighingBarcode();
                        frm_WeighingBarcode.ShowDialog();
                        break;
                    case "M015"://操作记录
                        AutoScale.Forms.frm_Rpt_ErrorLog frm_Rpt_ErrorLog = new AutoScale.Forms.frm_Rpt_ErrorLog();
                        frm_Rpt_ErrorLog.ShowDialog();
                        break;
                    case "M016"://料罐库存调整历史
                        AutoScale.Forms.frm_Rpt_BucketStockAdjust frm_Rpt_BucketStockAdjust = new AutoScale.Forms.frm_Rpt_BucketStockAdjust();
                        frm_Rpt_BucketStockAdjust.ShowDialog();
                        break;
                    case "M017"://工单成本分析
                        AutoScale.Forms.frm_Rpt_WorkOrderCostAnalysis frm_Rpt_WorkOrderCostAnalysis = new AutoScale.Forms.frm_Rpt_WorkOrderCostAnalysis();
                        frm_Rpt_WorkOrderCostAnalysis.ShowDialog();
                        break;
                    case "M018"://进料记录
                        AutoScale.Forms.frm_Rpt_BucketStockInRecord frm_Rpt_BucketStockInRecord = new AutoScale.Forms.frm_Rpt_BucketStockInRecord();
                        frm_Rpt_BucketStockInRecord.ShowDialog();
                        break;
                    case "M019":
                        break;
                    case "M020"://人工称重查询
                        AutoScale.Forms.frm_Rpt_ManualWeighingInquiry frm_Rpt_ManualWeighingInquiry = new AutoScale.Forms.frm_Rpt_ManualWeighingInquiry();
                        frm_Rpt_ManualWeighingInquiry.ShowDialog();
                        break;
                    case "M021":
                        break;
                    case "M022"://用户更改密码
                        UserAuthority.FormsStyle2.frm_UserChangePassword frm_UserChangePassword = new UserAuthority.FormsStyle2.frm_UserChangePassword();
                        frm_UserChangePassword.ShowDialog();
                        break;
                    case "M023":
                        break;
                    case "M024"://简体中文
                        // Each language case sets the shared UserAuthority.Common.Mtd.Language,
                        // switches the menu text, then passes the same culture code to the
                        // template. The six language cases differ only in that code.
                        UserAuthority.Common.Mtd.Language = "zh-CN";
                        Menu1._changeLanguage("zh-CN");

                        if (ct != null)
                        {
                            ct.ChangeLanguage(UserAuthority.Common.Mtd.Language);
                        }

                        break;
                    case "M025"://繁体中文
                        UserAuthority.Common.Mtd.Language = "zh-TW";
                        Menu1._changeLanguage("zh-TW");
                        if (ct != null)
                        {
                            ct.ChangeLanguage(UserAuthority.Common.Mtd.Language);
                        }

                        break;

                    case "M026"://英文

                        UserAuthority.Common.Mtd.Language = "en-US";
                        Menu1._changeLanguage("en-US");

                        if (ct != null)
                        {
                            ct.ChangeLanguage(UserAuthority.Common.Mtd.Language);
                        }

                        break;



                    case "M027"://印尼文

                        UserAuthority.Common.Mtd.Language = "id-ID";
                        Menu1._changeLanguage("id-ID");

                        if (ct != null)
                        {
                            ct.ChangeLanguage(UserAuthority.Common.Mtd.Language);
                        }

                        break;

                    case "M028"://越南
                        UserAuthority.Common.Mtd.Language = "vi-VN";
                        Menu1._changeLanguage("vi-VN");
                        if (ct != null)
                        {
                            ct.ChangeLanguage(UserAuthority.Common.Mtd.Language);
                        }

                        break;
                    case "M053"://泰文
                        UserAuthority.Common.Mtd.Language = "th-TH";
                        Menu1._changeLanguage("th-TH");
                        if (ct != null)
                        {
                            ct.ChangeLanguage(UserAuthority.Common.Mtd.Language);
                        }

                        break;
                    case "M029"://系统参数设置
                        if (ct != null)
                        {
                            // Both configuration dialogs are opened by the template with the
                            // current UserAuthority language; nothing happens while the template
                            // is null.
                            ct.OnShowSystemConfig(UserAuthority.Common.Mtd.Language);
                        }
                        break;
                    case "M030"://Factory配置
                        if (ct != null)
                        {
                            ct.OnShowFactoryConfig(UserAuthority.Common.Mtd.Language);
                        }
                        break;
                    case "M031"://退出
                        // Logout and Login go through the B_Api instance created at the top of
                        // this method.
                        b_Api.Logout();
                        break;
                    case "M032"://登录
                        b_Api.Login();
                        break;
                    case "M033":
                        break;
                    case "M034"://用户组管理
                        UserAuthority.FormsStyle2.frm_UserGroup frm_UserGroup = new UserAuthority.FormsStyle2.frm_UserGroup();
                        frm_UserGroup.ShowDialog();
                        break;
                    case "M035"://权限设定
                        UserAuthority.FormsStyle2.frm_GroupAuthUserWinform frm_GroupAuthUserWinform = new UserAuthority.FormsStyle2.frm_GroupAuthUserWinform();
                        frm_GroupAuthUserWinform.ShowDialog();
                        break;
                    case "M036":
                        break;
                    case "M037":
                        break;
                    case "M038"://用户管理
                        UserAuthority.FormsStyle2.frm_User frm_User = new UserAuthority.FormsStyle2.frm_User();
                        frm_User.ShowDialog();
                        break;
                    case "M039"://用户组对应用户设定
                        UserAuthority.FormsStyle2.frm_UserGroupMapping frm_UserGroupMapping = new UserAuthority.FormsStyle2.frm_UserGroupMapping();
                        frm_UserGroupMapping.ShowDialog();
                        break;
                    case "M040"://批报表
                        AutoScale.Forms.frm_Rpt_BatchReport frm_Rpt_BatchReport = new AutoScale.Forms.frm_Rpt_BatchReport();
                        frm_Rpt_BatchReport.ShowDialog();
                        break;
                    case "M041"://Force状态栏
                        AutoScale.Forms.frm_TankStorageAdd frm_TankStorageAdd = new AutoScale.Forms.frm_TankStorageAdd();
                        frm_TankStorageAdd.doDelegCommon += delegate (string[] p)
                        {
                            if (ct != null)
                            {
                                ct.ON_CM_GetMaterialStock(false);
                            }
                        };
                        frm_TankStorageAdd.ShowDialog();
                        break;
                    case "M042"://初始化
                        UserAuthority.FormsStyle2.frm_Init frm_Init = new UserAuthority.FormsStyle2.frm_Init();
                        frm_Init.ShowDialog();
                        break;
                    case "M043"://配方群组管理
                        AutoScale.Forms.frm_FormulaGroup frm_FormulaGroup = new AutoScale.Forms.frm_FormulaGroup();
                        frm_FormulaGroup.ShowDialog();
                        break;
                    case "M044":
                        AutoScale.Forms.frm_MFG_InterfaceLog frm_MFG_InterfaceLog = new AutoScale.Forms.frm_MFG_InterfaceLog();
                        frm_MFG_InterfaceLog.ShowDialog();
                        break;
                    case "M045"://PC数据备份还原
                        // Reads Common.Mtd.Language, which is a different member from the
                        // UserAuthority.Common.Mtd.Language that the language cases set.
                        DataBackupRestore.PCDataBackRestore dataBR = new DataBackupRestore.PCDataBackRestore(Common.Mtd.Language);
                        dataBR.ShowDialog();
                        break;
                    case "M046"://物料信息管理
                        AutoScale.Forms.frm_Material frm_Material = new AutoScale.Forms.frm_Material();
                        frm_Material.ShowDialog();
                        break;

                    case "M047"://资料分析
                        AutoScale.Forms.ReportsForms.frm_Rpt_DataAnalyse frm_Rpt_DataAnalyse = new AutoScale.Forms.ReportsForms.frm_Rpt_DataAnalyse();
                        frm_Rpt_DataAnalyse.ShowDialog();
                        break;
                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// 修改设置
        /// </summary>
        /// <param name="BucketNO"></param>
        private void ccTitle_ccClick(string BucketNO, string WorkOrderNo, object obj)
        {
            // Click handler for every generated tank cell. It needs a bucket number and a work
            // order number, and returns silently when either is blank or the template is null.
            // BucketNO is parsed before the work order is checked, so a non-numeric value throws
            // and is logged even when the work order is blank. After the parameter form reports
            // FinishUpdate, the template reloads that work order's parameters.
            try
            {
                if (string.IsNullOrWhiteSpace(BucketNO)) return;
                int bucketNo = int.Parse(BucketNO);

                if (string.IsNullOrWhiteSpace(WorkOrderNo)) return;
                if (ct == null) return;


                AutoScale.Forms.frm_ModifyParameter frm_ModifyParameter = new AutoScale.Forms.frm_ModifyParameter(WorkOrderNo, bucketNo);
                frm_ModifyParameter.FinishUpdate += new AutoScale.Forms.frm_ModifyParameter.ParamEventArgs(() =>
                {
                    this.ct.UpdateWorkOrderParameter(WorkOrderNo);
                });
                frm_ModifyParameter.ShowDialog();


            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.OtherGUI);
            }
        }

        /// <summary>
        /// Unloading this window shuts down the whole application, not just this window.
        /// </summary>
        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }
        /// <summary>
        /// Refuses to close while the template's MState is anything other than Pause or Normal,
        /// showing the A0050 resource text. Otherwise it asks for confirmation and cancels the
        /// close unless the answer is Yes. With no template the window closes without any prompt.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                //判断是否在称量状态，若在称量中则报警，否则询问是否关闭
                if (ct != null)
                {
                    if (ct.MState != RunningState.Pause && ct.MState != RunningState.Normal)
                    {
                        MessageBox.Show(Application.Current.FindResource("A0050").ToString());
                        e.Cancel = true;
                        return;
                    }

                    // The question is the A0051 resource text with '?' appended, and A0049 is the
                    // caption. Any answer other than Yes cancels the close.
                    MessageBoxResult result = MessageBox.Show(Application.Current.FindResource("A0051").ToString() + '?',
                          Application.Current.FindResource("A0049").ToString(),
                          MessageBoxButton.YesNo,
                          MessageBoxImage.Question);

                    if (result != MessageBoxResult.Yes)
                    {
                        e.Cancel = true;
                        return;
                    }


                    // Disconnects only when CommType is 1; Window_Loaded sets it to 0 when
                    // building the snapshot.
                    if (systemSetting != null)
                    {
                        if (systemSetting.CommType == 1)
                        {
                            if (ct != null)
                            {
                                ct.DisConnectServer();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.OtherGUI);
            }
        }

        /// <summary>
        /// Asks for confirmation first. The reset is sent only when the template exists and its
        /// runningState is not Disconnect; a No answer returns without doing anything. This check
        /// reads runningState, while Window_Closing reads MState.
        /// </summary>
        private void FunBtn_ClickReset()
        {
            try
            {
                if (MessageBox.Show(Application.Current.FindResource("A0048").ToString() + '?',
                  Application.Current.FindResource("A0049").ToString(),
                  MessageBoxButton.YesNo,
                  MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    if (ct != null && ct.runningState != RunningState.Disconnect)
                    {
                        if (ct != null)
                        {
                            ct.ON_VO_SystemReset();
                        }
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.OtherGUI);
            }
        }

        /// <summary>
        /// Passes the mode toggle to the template, and skips it when the template is null or its
        /// runningState is Disconnect.
        /// </summary>
        private void FunBtn_AutoManualMode()
        {
            if (ct != null && ct.runningState != RunningState.Disconnect)
            {
                ct.AutoManualMode();
            }
        }

        /// <summary>
        /// Handles the two function buttons by the string form of obj, "WO_Switch" and "WO_Ending";
        /// any other value does nothing, and a null obj throws inside the try and is logged. Both
        /// paths read the template's current work order and batch, and both require a non-empty
        /// work order number and a Yes confirmation before acting.
        /// </summary>
        private void FunBtn_FuntionButtonClick(object obj)
        {
            try
            {
                string WorkOrderNo = string.Empty;
                int TargetBatchNum = 0;
                switch (obj.ToString())
                {
                    case "WO_Switch"://切换工单
                        B_MainForm B_MainForm = new B_MainForm();
                        // Switching is refused when CanJumpOrderQueue returns false, before any
                        // template state is read.
                        if (!B_MainForm.CanJumpOrderQueue())
                        {
                            new WMsgBox("ALARM", Application.Current.FindResource("A0044").ToString()).ShowDialog();
                            return;
                        }
                        WorkOrderNo = ct.CurrentWorkOrder.WorkOrderNo;
                        TargetBatchNum = ct.CurrentWorkOrder.CurrentBatch;
                        if (string.IsNullOrEmpty(WorkOrderNo))
                        {
                            new WMsgBox("ALARM", Application.Current.FindResource("A0045").ToString()).ShowDialog();
                            return;
                        }
                        if (MessageBox.Show(Application.Current.FindResource("A0046").ToString() + '?', "",
                            MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                        {
                            return;
                        }
                        // Passes false to UpdateWorkOrderBatch, whereas the finish path and the
                        // static-event path pass true, then records the jump for that work order
                        // through UpdateJumpState.
                        ct.UpdateWorkOrderBatch(WorkOrderNo, TargetBatchNum, false);
                        B_MainForm.UpdateJumpState(WorkOrderNo);
                        new WMsgBox("Message", Application.Current.FindResource("A0047").ToString()).ShowDialog();
                        break;
                    case "WO_Ending"://工单完成
                        WorkOrderNo = ct.CurrentWorkOrder.WorkOrderNo;
                        TargetBatchNum = ct.CurrentWorkOrder.CurrentBatch;
                        if (string.IsNullOrEmpty(WorkOrderNo))
                        {
                            new WMsgBox("ALARM", Application.Current.FindResource("A0045").ToString()).ShowDialog();
                            return;
                        }
                        if (MessageBox.Show(Application.Current.FindResource("A0046").ToString() + '?', "",
                            MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                        {
                            return;
                        }
                        // Written out in full as AutoScale.Model.WorkOrderModel because it is a
                        // separate type from the unqualified WorkOrderModel held in the schedule
                        // list. TargetBatchNum is set to the current batch, e.g. a current batch
                        // of 4 stores 4.
                        AutoScale.Model.WorkOrderModel workOrderModel = new AutoScale.Model.WorkOrderModel();
                        workOrderModel.WorkOrderNo = WorkOrderNo;
                        workOrderModel.TargetBatchNum = TargetBatchNum;

                        AutoScale.BLL.Forms.B_WorkOrder b_WorkOrder = new AutoScale.BLL.Forms.B_WorkOrder();
                        b_WorkOrder.UpdateWorkOrder(workOrderModel);
                        // The steps run in this order: database update, then the template update,
                        // then the static list refresh, then the confirmation box.
                        ct.UpdateWorkOrderBatch(WorkOrderNo, TargetBatchNum, true);

                        AutoScale.BLL.B_MainForm.RefreshWorkOrderList();
                        new WMsgBox("Message", Application.Current.FindResource("A0047").ToString()).ShowDialog();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Logs under OtherGUI; steps that finished before the exception are not undone.
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.OtherGUI);
            }
        }
    }
}
