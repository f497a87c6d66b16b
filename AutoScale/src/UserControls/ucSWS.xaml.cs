/*
 * Bucket or scale tile that shows one material bin's details and up to three work orders, each
 * with its own batch text and a colour for its schedule state. Text and colours are pushed in by
 * the owner through write-only properties that go straight to named elements, or through string
 * dependency properties. The run-state and lock flags also recolour the bucket badge and swap the
 * lock image. Mouse clicks on the tile are raised as events carrying BucketNo, so BucketNo must be
 * set before the tile loads and before any click.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace AutoScale.UserControls
{
    /// <summary>
    /// ucSWS.xaml 的交互逻辑
    /// </summary>
    public partial class ucSWS : UserControl
    {

        /// <summary>
        /// String dependency properties with no metadata, so each defaults to null; the registered
        /// names (for example "SettingValue" for xSetValue) are the names that bindings must use,
        /// not the field names.
        /// </summary>
        public static readonly DependencyProperty xBarrelNO = DependencyProperty.Register("BarrelNO", typeof(string), typeof(ucSWS));
        public static readonly DependencyProperty xMaterialNo = DependencyProperty.Register("MaterialNo", typeof(string), typeof(ucSWS));
        public static readonly DependencyProperty xMaterialStock = DependencyProperty.Register("MaterialStock", typeof(string), typeof(ucSWS));
        public static readonly DependencyProperty xBatch = DependencyProperty.Register("Batch", typeof(string), typeof(ucSWS));
        public static readonly DependencyProperty xCurrentBatch = DependencyProperty.Register("CurrentBatch", typeof(string), typeof(ucSWS));
        public static readonly DependencyProperty xFormulaNo = DependencyProperty.Register("FormulaNo", typeof(string), typeof(ucSWS));
        public static readonly DependencyProperty xSetValue = DependencyProperty.Register("SettingValue", typeof(string), typeof(ucSWS));
        public static readonly DependencyProperty xRealScaleValue = DependencyProperty.Register("RealScaleValue", typeof(string), typeof(ucSWS));

        /// <summary>
        /// CLR wrapper for the registered "BarrelNO" property; the wrappers below follow the same
        /// get/set pattern, so bindings and direct code see the same value.
        /// </summary>
        public string BarrelNO
        {
            get { return (string)GetValue(xBarrelNO); }
            set { SetValue(xBarrelNO, value); }
        }


        public string MaterialNo
        {
            get { return ((string)GetValue(xMaterialNo)); }
            set { SetValue(xMaterialNo, value); }
        }

        public string MaterialStock
        {
            get { return ((string)GetValue(xMaterialStock)); }
            set { SetValue(xMaterialStock, value); }
        }

        public string Batch
        {
            get { return ((string)GetValue(xBatch)); }
            set { SetValue(xBatch, value); }
        }

        public string CurrentBatch
        {
            get { return ((string)GetValue(xCurrentBatch)); }
            set { SetValue(xCurrentBatch, value); }
        }
        public string FormulaNo
        {
            get { return ((string)GetValue(xFormulaNo)); }
            set { SetValue(xFormulaNo, value); }
        }

        public string SettingValue
        {
            get { return ((string)GetValue(xSetValue)); }
            set { SetValue(xSetValue, value); }
        }

        public string RealScaleValue
        {
            get { return ((string)GetValue(xRealScaleValue)); }
            set { SetValue(xRealScaleValue, value); }
        }


        public ucSWS()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Plain backing field, not a dependency property, so BucketNo cannot be bound and setting
        /// it raises no change notification.
        /// </summary>
        private string _BucketNo;
        public string BucketNo
        {
            get { return _BucketNo; }
            set { _BucketNo = value; }
        }

        /// <summary>
        /// 配料类型 铲车还是输送机
        /// </summary>
        public string ConveyorType
        {
            // Write-only: the text goes straight into tbConveyorType and is not stored anywhere,
            // so it cannot be read back.
            set
            {
                tbConveyorType.Text = value;
            }
        }

        /// <summary>
        /// 工单1
        /// </summary>
        public string WO1_Value
        {
            set
            {
                tbWO1.Text = value;
            }
        }

        /// <summary>
        /// 工单1
        /// </summary>
        public string WO1_Batch
        {
            // Sets only the batch text; its colour comes from WO1_Color, which recolours tbWO1 and
            // tbWO1B together.
            set
            {
                tbWO1B.Text = value;
            }
        }

        /// <summary>
        /// 工单1
        /// </summary>
        public uc.WoScheduleColor WO1_Color
        {
            set
            {
                // Each case paints the work-order text and its batch text with the same brush; a
                // value that matches no case leaves both brushes unchanged.
                switch (value)
                {
                    case uc.WoScheduleColor.Finished:
                        tbWO1.Foreground = new SolidColorBrush(Colors.Black);
                        tbWO1B.Foreground = new SolidColorBrush(Colors.Black);
                        break;
                    case uc.WoScheduleColor.Running:
                        // #FF66cc00
                        tbWO1.Foreground = new SolidColorBrush(Color.FromRgb(0x66, 0xcc, 0x00));
                        tbWO1B.Foreground = new SolidColorBrush(Color.FromRgb(0x66, 0xcc, 0x00));
                        break;
                    case uc.WoScheduleColor.Waiting:
                        // #FFE69204
                        tbWO1.Foreground = new SolidColorBrush(Color.FromRgb(0xE6, 0x92, 0x04));
                        tbWO1B.Foreground = new SolidColorBrush(Color.FromRgb(0xE6, 0x92, 0x04));
                        break;
                }
            }
        }
        /// <summary>
        /// 工单2
        /// </summary>
        public string WO2_Value
        {
            set
            {
                tbWO2.Text = value;
            }
        }

        /// <summary>
        /// 工单2
        /// </summary>
        public string WO2_Batch
        {
            set
            {
                tbWO2B.Text = value;
            }
        }

        /// <summary>
        /// 工单2
        /// </summary>
        public uc.WoScheduleColor WO2_Color
        {
            set
            {
                // Same colour mapping as WO1_Color, applied to tbWO2 and tbWO2B.
                switch (value)
                {
                    case uc.WoScheduleColor.Finished:
                        tbWO2.Foreground = new SolidColorBrush(Colors.Black);
                        tbWO2B.Foreground = new SolidColorBrush(Colors.Black);
                        break;
                    case uc.WoScheduleColor.Running:
                        // #FF66cc00
                        tbWO2.Foreground = new SolidColorBrush(Color.FromRgb(0x66, 0xcc, 0x00));
                        tbWO2B.Foreground = new SolidColorBrush(Color.FromRgb(0x66, 0xcc, 0x00));
                        break;
                    case uc.WoScheduleColor.Waiting:
                        // #FFE69204
                        tbWO2.Foreground = new SolidColorBrush(Color.FromRgb(0xE6, 0x92, 0x04));
                        tbWO2B.Foreground = new SolidColorBrush(Color.FromRgb(0xE6, 0x92, 0x04));
                        break;
                }
            }
        }
        /// <summary>
        /// 工单3
        /// </summary>
        public string WO3_Value
        {
            set
            {
                tbWO3.Text = value;
            }
        }

        /// <summary>
        /// 工单3
        /// </summary>
        public string WO3_Batch
        {
            set
            {
                tbWO3B.Text = value;
            }
        }

        /// <summary>
        /// 工单3
        /// </summary>
        public uc.WoScheduleColor WO3_Color
        {
            set
            {
                // Same colour mapping as WO1_Color, applied to tbWO3 and tbWO3B.
                switch (value)
                {
                    case uc.WoScheduleColor.Finished:
                        tbWO3.Foreground = new SolidColorBrush(Colors.Black);
                        tbWO3B.Foreground = new SolidColorBrush(Colors.Black);
                        break;
                    case uc.WoScheduleColor.Running:
                        // #FF66cc00
                        tbWO3.Foreground = new SolidColorBrush(Color.FromRgb(0x66, 0xcc, 0x00));
                        tbWO3B.Foreground = new SolidColorBrush(Color.FromRgb(0x66, 0xcc, 0x00));
                        break;
                    case uc.WoScheduleColor.Waiting:
                        // #FFE69204
                        tbWO3.Foreground = new SolidColorBrush(Color.FromRgb(0xE6, 0x92, 0x04));
                        tbWO3B.Foreground = new SolidColorBrush(Color.FromRgb(0xE6, 0x92, 0x04));
                        break;
                }
            }
        }

        /// <summary>
        /// 秤的运行状态
        /// </summary>
        public static readonly DependencyProperty xScaleStateProperty = DependencyProperty.RegisterAttached("ScaleStateProperty", typeof(bool), typeof(ucSWS), new UIPropertyMetadata(false));
        /// <summary>
        /// Changes to the registered "ScaleState" property, for example from a binding, are
        /// forwarded to the ScaleState setter so that the badge is recoloured.
        /// </summary>
        public static readonly DependencyProperty xScaleState = DependencyProperty.Register("ScaleState", typeof(bool), typeof(ucSWS), new PropertyMetadata(false, (p, args) =>
        {
            ucSWS ctrl = (ucSWS)p; ctrl.ScaleState = (bool)args.NewValue;
        }));
        /// <summary>
        /// The value is stored in the attached "ScaleStateProperty" slot, and the getter reads it
        /// from there; true paints bdBucketNo with the same colour the work-order setters use for
        /// Running, and false with the Waiting colour.
        /// </summary>
        public bool ScaleState
        {
            get { return (bool)GetValue(xScaleStateProperty); }
            set
            {
                SetValue(xScaleStateProperty, value);
                bdBucketNo.Background = value
                           ? new SolidColorBrush(Color.FromRgb(0x66, 0xcc, 0x00))
                           : new SolidColorBrush(Color.FromRgb(0xE6, 0x92, 0x04));
            }
        }

        /// <summary>
        /// 仓的锁定状态
        /// 1代表锁定，0代表开锁
        /// </summary>
        public static readonly DependencyProperty GradeProperty1 = DependencyProperty.RegisterAttached("Grade1", typeof(bool), typeof(ucSWS), new UIPropertyMetadata(false));
        /// <summary>
        /// Forwards binding changes on "BucketLockStatus" to the setter, which stores the flag in
        /// the "Grade1" slot and updates the lock image.
        /// </summary>
        public static readonly DependencyProperty xBucketLockStatus = DependencyProperty.Register("BucketLockStatus", typeof(bool), typeof(ucSWS), new PropertyMetadata(false, (p, args) =>
        {
            ucSWS ctrl = (ucSWS)p; ctrl.BucketLockStatus = (bool)args.NewValue;
        }));
        public bool BucketLockStatus
        {
            get { return (bool)GetValue(GradeProperty1); }
            set
            {
                SetValue(GradeProperty1, value);
                try
                {
                    // true shows Lock.png and false shows Unlock.png. Any exception while building
                    // the bitmap is caught, and then Source is not reassigned, so the previous
                    // image stays.
                    BucketLock.Source = value
                           ? new BitmapImage(new Uri("../Images/Lock.png", UriKind.Relative))
                           : new BitmapImage(new Uri("../Images/Unlock.png", UriKind.Relative));
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// BucketNo is copied into tbBucketNo only once, when the control loads; a later change to
        /// BucketNo does not update the text.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            tbBucketNo.Text = BucketNo;
        }

        /// <summary>
        /// 强制结束当前工单
        /// </summary>
        public event ParamEventArgs ForceEndingWorkOrder;
        private void Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The handler is invoked only when at least one subscriber is attached; the string
            // argument is the tile's BucketNo, so the subscriber can tell which bucket was
            // clicked.
            if (this.ForceEndingWorkOrder != null) this.ForceEndingWorkOrder(BucketNo);
        }

        /// <summary>
        /// 切换工单
        /// </summary>
        public event ParamEventArgs SwitchWorkOrder;
        /// <summary>
        /// Raises SwitchWorkOrder with BucketNo, under the same no-subscriber check.
        /// </summary>
        private void imgChaDan_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.SwitchWorkOrder != null) this.SwitchWorkOrder(BucketNo);
        }

        /// <summary>
        /// 开启或停止配料
        /// </summary>
        public event ParamEventArgs MachineRun;
        /// <summary>
        /// A left-button press on the bucket badge raises MachineRun with BucketNo; the handler
        /// decides whether batching starts or stops.
        /// </summary>
        private void bdBucketNo_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.MachineRun != null)
            {
                this.MachineRun(BucketNo);
            }
        }


        /// <summary>
        /// Signature shared by all three events: a single string, which is always BucketNo here.
        /// </summary>
        public delegate void ParamEventArgs(string s);
    }
}
