/*
 * Provides a templated WPF control that displays one tank. Dependency properties carry the border
 * and row-background styling and the text fields. Four boolean flags (BucketUnLock, BucketType,
 * LowLevel, Measurement) are turned into derived display values for the template to bind: a lock
 * image, a tank image and letter, and two brushes. Each flag maps to its derived values both in
 * its CLR setter and in its change callback, so those values follow the flag however it is set.
 * The images and brushes are static and shared by all instances. Once the template is applied,
 * clicking the element named "bucketTitle" raises ccClick with the current TankNo and WorkOrderNO.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows.Input;

namespace AutoScale.UserControls
{
    /// <summary>
    /// Advertises a template part to designers and tools only; the attribute locates nothing at run
    /// time, and OnApplyTemplate looks up its element by name itself.
    /// </summary>
    [TemplatePart(Name = "PART_BucketImage", Type = typeof(Grid))]
    public class ccTank : System.Windows.Controls.Control, INotifyPropertyChanged
    {
        /// <summary>
        /// Raised only for the names BucketUnLock, BucketType, LowLevel and Measurement; every
        /// other property here reports changes only through the dependency property system, which
        /// bindings already observe.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        //当属性变化是，将事件通知发送到Cotrol
        private void OnPropertyChanged(string propertyName)
        {
            // With no subscriber the notification is simply dropped, so the setters and callbacks
            // may call this unconditionally.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Created once, when the type is first used, and shared by all ccTank instances; the flag
        /// setters and callbacks swap the lock and tank images between these same four objects
        /// instead of loading new ones.
        /// </summary>
        private static BitmapImage HelixBucketImageSource = new BitmapImage(new Uri("../../Images/Helix.png", UriKind.Relative));
        private static BitmapImage PulleyBucketImageSource = new BitmapImage(new Uri(@"../../Images/Pulley1.png", UriKind.Relative));
        private static BitmapImage LockBucketImageSource = new BitmapImage(new Uri("../../Images/Lock.png", UriKind.Relative));
        private static BitmapImage UnLockBucketImageSource = new BitmapImage(new Uri("../../Images/UnLock.png", UriKind.Relative));

        /// <summary>
        /// LowLevel true selects the red brush and Measurement true the green one; false maps to
        /// null, which leaves whatever the template binds to these brushes unpainted.
        /// </summary>
        private static Brush OKLowLevelBrush = new SolidColorBrush(Colors.Red);
        private static Brush OKMeasurementBrush = new SolidColorBrush(Color.FromRgb(0, 254, 0));

        static ccTank()
        {
            // Makes WPF look up the default style keyed by the ccTank type; without this override
            // the control would take the style of its base Control, which supplies no template, so
            // the title element used in OnApplyTemplate would never exist.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ccTank), new FrameworkPropertyMetadata(typeof(ccTank)));
        }

        /// <summary>
        /// 外边框的圆角度属性定义
        /// </summary>
        public static readonly DependencyProperty OutsideCornerRadiusProperty =
            DependencyProperty.Register("OutsideCornerRadius",
                                        typeof(CornerRadius),
                                        typeof(ccTank),
                                        new UIPropertyMetadata(new CornerRadius(0)));

        /// <summary>
        /// 外边框的宽度属性定义
        /// </summary>
        public static readonly DependencyProperty OutsideThicknessProperty =
            DependencyProperty.Register("OutsideThickness",
                                        typeof(Thickness),
                                        typeof(ccTank),
                                        new UIPropertyMetadata(new Thickness(0)));

        /// <summary>
        /// 外边框的填充Barsh属性定义
        /// </summary>
        public static readonly DependencyProperty OutsideBrushProperty =
            DependencyProperty.Register("OutsideBrush",
                                        typeof(Brush),
                                        typeof(ccTank),
                                        new UIPropertyMetadata(new SolidColorBrush(Colors.Black)));

        /// <summary>
        /// 内边框的圆角度属性定义
        /// </summary>
        public static readonly DependencyProperty InsideCornerRadiusProperty =
            DependencyProperty.Register("InsideCornerRadius",
                                        typeof(CornerRadius),
                                        typeof(ccTank),
                                        new UIPropertyMetadata(new CornerRadius(0)));

        /// <summary>
        /// 内边框的宽度属性定义
        /// </summary>
        public static readonly DependencyProperty InsideThicknessProperty =
            DependencyProperty.Register("InsideThickness",
                                        typeof(Thickness),
                                        typeof(ccTank),
                                        new UIPropertyMetadata(new Thickness(0)));

        /// <summary>
        /// 内边框的填充Barsh属性定义
        /// </summary>
        public static readonly DependencyProperty InsideBrushProperty =
            DependencyProperty.Register("InsideBrush",
                                        typeof(Brush),
                                        typeof(ccTank),
                                        new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(170, 170, 170))));

        /// <summary>
        /// 行背景色1属性定义
        /// </summary>
        public static readonly DependencyProperty BackgroundRowProperty =
            DependencyProperty.Register("BackgroundRow",
                                        typeof(Brush),
                                        typeof(ccTank),
                                        new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(68, 77, 86))));

        /// <summary>
        /// 行背景色2属性定义
        /// </summary>
        public static readonly DependencyProperty BackgroundRow2Property =
            DependencyProperty.Register("BackgroundRow2",
                                        typeof(Brush),
                                        typeof(ccTank),
                                        new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(43, 52, 61))));

        /// <summary>
        /// Third row background; its default is the same colour as BackgroundRow2, so the two look
        /// alike until one of them is set.
        /// </summary>
        public static readonly DependencyProperty BackgroundRow3Property =
            DependencyProperty.Register("BackgroundRow3",
                                        typeof(Brush),
                                        typeof(ccTank),
                                        new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(43, 52, 61))));

        /// <summary>
        /// 仓号属性定义
        /// </summary>
        public static readonly DependencyProperty TankNoProperty =
            DependencyProperty.Register("TankNo",
                                        typeof(string),
                                        typeof(ccTank),
                                        new UIPropertyMetadata(""));

        /// <summary>
        /// 物料码属性定义
        /// </summary>
        public static readonly DependencyProperty MaterialNoProperty =
            DependencyProperty.Register("MaterialNo",
                                        typeof(string),
                                        typeof(ccTank),
                                        new UIPropertyMetadata(""));

        /// <summary>
        /// 物料库存属性定义
        /// </summary>
        public static readonly DependencyProperty MaterialStockProperty =
            DependencyProperty.Register("MaterialStock",
                                        typeof(string),
                                        typeof(ccTank),
                                        new UIPropertyMetadata(""));

        /// <summary>
        /// 锁定图标显示与隐藏属性定义
        /// </summary>
        public static readonly DependencyProperty showBucketLockProperty =
            DependencyProperty.Register("showBucketLock",
                                        typeof(Visibility),
                                        typeof(ccTank),
                                        new UIPropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// 解锁属性定义
        /// </summary>
        public static readonly DependencyProperty BucketUnLockProperty =
            DependencyProperty.Register("BucketUnLock",
                                        typeof(bool),
                                        typeof(ccTank),
                                        new PropertyMetadata(false, OnBucketUnLockValueChanged));

        /// <summary>
        /// Runs when BucketUnLock changes through a binding, style or SetValue, and updates the
        /// lock image from the new value so it stays in step, without storing a local value.
        /// </summary>
        private static void OnBucketUnLockValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // A dependency property changed callback runs only when the effective value actually
            // changes, so writing the same value again does not repeat the image swap or the
            // notification from here.
            ccTank ccTank = (ccTank)d;
            // True selects UnLockBucketImageSource and false LockBucketImageSource; the initial
            // false needs no callback because BucketLockImageSource already defaults to the lock
            // image.
            ccTank.BucketLockImageSource = (bool)e.NewValue ? UnLockBucketImageSource : LockBucketImageSource;
            ccTank.OnPropertyChanged("BucketUnLock");
        }

        /// <summary>
        /// 解锁属性
        /// </summary>
        public bool BucketUnLock
        {
            // There is no getter, so the current value is read with
            // GetValue(BucketUnLockProperty). When the value changes, the image assignment and the
            // notification happen here and again in OnBucketUnLockValueChanged; when it is
            // unchanged, only this setter's work runs.
            set
            {
                BucketLockImageSource = value ? UnLockBucketImageSource : LockBucketImageSource;
                this.OnPropertyChanged("BucketUnLock");
                // Written last, after the image and the notification; the changed callback runs
                // only when the value actually differs.
                this.SetValue(BucketUnLockProperty, value);
            }
        }

        /// <summary>
        /// 锁定图标属性定义
        /// </summary>
        public static readonly DependencyProperty BucketLockImageSourceProperty =
            DependencyProperty.Register("BucketLockImageSource",
                                        typeof(ImageSource),
                                        typeof(ccTank),
                                        new UIPropertyMetadata(LockBucketImageSource));

        /// <summary>
        /// 锁定图标属性定义
        /// </summary>
        public ImageSource BucketLockImageSource
        {
            // Defaults to the lock image, matching BucketUnLock's default of false; a direct write
            // here is replaced the next time BucketUnLock goes through its setter or changes
            // value.
            get { return (ImageSource)GetValue(BucketLockImageSourceProperty); }
            set { SetValue(BucketLockImageSourceProperty, value); }
        }


        /// <summary>
        /// 仓类型显示与隐藏属性定义
        /// </summary>
        public static readonly DependencyProperty showBucketImageProperty =
            DependencyProperty.Register("showBucketImage",
                                        typeof(Visibility),
                                        typeof(ccTank),
                                        new UIPropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// 仓类型属性定义
        /// </summary>
        public static readonly DependencyProperty BucketTypeProperty =
            DependencyProperty.Register("BucketType",
                                        typeof(bool),
                                        typeof(ccTank),
                                        new PropertyMetadata(false, OnBucketTypeValueChanged));

        /// <summary>
        /// Updates the image and the letter from value changes so they follow BucketType
        /// whatever set it.
        /// </summary>
        private static void OnBucketTypeValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ccTank ccTank = (ccTank)d;
            // True gives the Helix image and false the Pulley image; the initial false matches the
            // defaults of BucketImageSource (Pulley) and BucketByteText ("S") without the callback
            // running.
            ccTank.BucketImageSource = (bool)e.NewValue ? HelixBucketImageSource : PulleyBucketImageSource;
            // The letter follows the same flag: true shows "P", false shows "S".
            ccTank.BucketByteText = (bool)e.NewValue ? "P" : "S";
            ccTank.OnPropertyChanged("BucketType");
        }

        /// <summary>
        /// 仓类型属性定义
        /// </summary>
        public bool BucketType
        {
            // Unlike the other flag setters, this one writes the dependency property before
            // notifying, so on a real change the callback's BucketType notification arrives first
            // and this setter's second.
            set
            {
                BucketImageSource = value ? HelixBucketImageSource : PulleyBucketImageSource;

                BucketByteText = value ? "P" : "S";

                // SetValue triggers OnBucketTypeValueChanged only when the value differs, and that
                // callback repeats the image and letter assignments made just above.
                this.SetValue(BucketTypeProperty, value);

                this.OnPropertyChanged("BucketType");
            }
        }

        /// <summary>
        /// 仓图标属性定义
        /// </summary>
        public static readonly DependencyProperty BucketImageSourceProperty =
            DependencyProperty.Register("BucketImageSource",
                                        typeof(ImageSource),
                                        typeof(ccTank),
                                        new UIPropertyMetadata(PulleyBucketImageSource));

        /// <summary>
        /// 仓图标属性定义
        /// </summary>
        public ImageSource BucketImageSource
        {
            // Defaults to the Pulley image, which is what BucketType false maps to.
            get { return (ImageSource)GetValue(BucketImageSourceProperty); }
            set { SetValue(BucketImageSourceProperty, value); }
        }

        /// <summary>
        /// 仓类型文本属性定义
        /// </summary>
        public static readonly DependencyProperty BucketByteTextProperty =
            DependencyProperty.Register("BucketByteText",
                                        typeof(string),
                                        typeof(ccTank),
                                        new UIPropertyMetadata("S"));

        /// <summary>
        /// 仓类型文本属性定义
        /// </summary>
        public string BucketByteText
        {
            // One-letter type marker driven by BucketType; "S" by default, matching BucketType
            // false.
            get { return (string)GetValue(BucketByteTextProperty); }
            set { SetValue(BucketByteTextProperty, value); }
        }

        /// <summary>
        /// 低位属性定义
        /// </summary>
        public static readonly DependencyProperty LowLevelProperty =
            DependencyProperty.Register("LowLevel",
                                        typeof(bool),
                                        typeof(ccTank),
                                        new PropertyMetadata(false, OnLowLevelValueChanged));

        /// <summary>
        /// Updates LowLevelBrush from value changes so it follows LowLevel.
        /// </summary>
        private static void OnLowLevelValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ccTank ccTank = (ccTank)d;
            // True selects the shared red brush; false sets null rather than a transparent brush,
            // so the bound target draws nothing.
            ccTank.LowLevelBrush = (bool)e.NewValue ? OKLowLevelBrush : null;
            ccTank.OnPropertyChanged("LowLevel");
        }

        /// <summary>
        /// 低位属性定义
        /// </summary>
        public bool LowLevel
        {
            // Same pattern as BucketUnLock: brush and notification first, then SetValue, whose
            // callback repeats both only when the value changes.
            set
            {
                LowLevelBrush = value ? OKLowLevelBrush : null;
                this.OnPropertyChanged("LowLevel");
                this.SetValue(LowLevelProperty, value);
            }
        }

        /// <summary>
        /// Default null matches LowLevel false, so a fresh control shows no low-level colour.
        /// </summary>
        public static readonly DependencyProperty LowLevelBrushProperty =
            DependencyProperty.Register("LowLevelBrush",
                                        typeof(Brush),
                                        typeof(ccTank),
                                        new UIPropertyMetadata(null));
        /// <summary>
        /// 低位属性定义
        /// </summary>
        public Brush LowLevelBrush
        {
            get { return (Brush)GetValue(LowLevelBrushProperty); }
            set
            {
                // May be written directly, but any later LowLevel write through its setter, or any
                // change of LowLevel, replaces it.
                SetValue(LowLevelBrushProperty, value);
            }
        }

        /// <summary>
        /// 物料状态属性定义
        /// </summary>
        public static readonly DependencyProperty MeasurementProperty =
            DependencyProperty.Register("Measurement",
                                        typeof(bool),
                                        typeof(ccTank),
                                        new PropertyMetadata(false, OnMeasurementValueChanged));

        /// <summary>
        /// Updates MeasurementBrush from value changes so it follows Measurement.
        /// </summary>
        private static void OnMeasurementValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ccTank ccTank = (ccTank)d;
            // True selects the shared green brush (0, 254, 0); false clears it to null.
            ccTank.MeasurementBrush = (bool)e.NewValue ? OKMeasurementBrush : null;
            ccTank.OnPropertyChanged("Measurement");
        }


        /// <summary>
        /// 物料状态属性定义
        /// </summary>
        public bool Measurement
        {
            // Mirrors LowLevel: the setter always assigns the brush and notifies, and the callback
            // does so again only on a real change.
            set
            {
                MeasurementBrush = value ? OKMeasurementBrush : null;
                this.OnPropertyChanged("Measurement");
                this.SetValue(MeasurementProperty, value);
            }
        }

        /// <summary>
        /// Default null matches Measurement false.
        /// </summary>
        public static readonly DependencyProperty MeasurementBrushProperty =
            DependencyProperty.Register("MeasurementBrush",
                                        typeof(Brush),
                                        typeof(ccTank),
                                        new UIPropertyMetadata(null));

        /// <summary>
        /// 物料状态属性定义
        /// </summary>
        public Brush MeasurementBrush
        {
            get { return (Brush)GetValue(MeasurementBrushProperty); }
            set
            {
                SetValue(MeasurementBrushProperty, value);
            }
        }

        /// <summary>
        /// 生产工单号属性定义
        /// </summary>
        public static readonly DependencyProperty WorkOrderNOProperty =
            DependencyProperty.Register("WorkOrderNO",
                                        typeof(string),
                                        typeof(ccTank),
                                        new UIPropertyMetadata(""));

        // 仓标题点击事件
        public delegate void OnClickEventArgs(string BucketNO, string WorkOrderNo, object obj);
        /// <summary>
        /// A plain CLR event, not a routed one, so only handlers attached to this instance hear it;
        /// BucketGrid_MouseLeftButtonDown raises it with the tank number, the work order number and
        /// a null third argument.
        /// </summary>
        public event OnClickEventArgs ccClick;

        /// <summary>
        /// 外边框的圆角度属性
        /// </summary>
        public CornerRadius OutsideCornerRadius
        {
            // These wrappers only forward to SetValue and GetValue; XAML bindings and styles write
            // the dependency properties directly, so logic added to these setters would not run
            // for those writes.
            set { SetValue(OutsideCornerRadiusProperty, value); }
            get { return (CornerRadius)GetValue(OutsideCornerRadiusProperty); }
        }

        /// <summary>
        /// 外边框的宽度属性
        /// </summary>
        public Thickness OutsideThickness
        {
            set { SetValue(OutsideThicknessProperty, value); }
            get { return (Thickness)GetValue(OutsideThicknessProperty); }
        }

        /// <summary>
        /// 外边框的填充Barsh属性
        /// </summary>
        public Brush OutsideBrush
        {
            set { SetValue(OutsideBrushProperty, value); }
            get { return (Brush)GetValue(OutsideBrushProperty); }
        }

        /// <summary>
        /// 内边框的圆角度属性
        /// </summary>
        public CornerRadius InsideCornerRadius
        {
            set { SetValue(InsideCornerRadiusProperty, value); }
            get { return (CornerRadius)GetValue(InsideCornerRadiusProperty); }
        }

        /// <summary>
        /// 内边框的宽度属性
        /// </summary>
        public Thickness InsideThickness
        {
            set { SetValue(InsideThicknessProperty, value); }
            get { return (Thickness)GetValue(InsideThicknessProperty); }
        }

        /// <summary>
        /// 内边框的填充Barsh属性
        /// </summary>
        public Brush InsideBrush
        {
            set { SetValue(InsideBrushProperty, value); }
            get { return (Brush)GetValue(InsideBrushProperty); }
        }

        /// <summary>
        /// 行背景色1
        /// </summary>
        public Brush BackgroundRow
        {
            set { SetValue(BackgroundRowProperty, value); }
            get { return (Brush)GetValue(BackgroundRowProperty); }
        }

        /// <summary>
        /// 行背景色2
        /// </summary>
        public Brush BackgroundRow2
        {
            set { SetValue(BackgroundRow2Property, value); }
            get { return (Brush)GetValue(BackgroundRow2Property); }
        }

        /// <summary>
        /// 行背景色3
        /// </summary>
        public Brush BackgroundRow3
        {
            set { SetValue(BackgroundRow3Property, value); }
            get { return (Brush)GetValue(BackgroundRow3Property); }
        }

        /// <summary>
        /// 仓号属性
        /// </summary>
        public string TankNo
        {
            set { SetValue(TankNoProperty, value); }
            get { return (string)GetValue(TankNoProperty); }
        }

        /// <summary>
        /// 物料码属性
        /// </summary>
        public string MaterialNo
        {
            set { SetValue(MaterialNoProperty, value); }
            get { return (string)GetValue(MaterialNoProperty); }
        }

        /// <summary>
        /// 物料库存属性
        /// </summary>
        public string MaterialStock
        {
            set { SetValue(MaterialStockProperty, value); }
            get { return (string)GetValue(MaterialStockProperty); }
        }

        /// <summary>
        /// 锁定图标显示与隐藏属性
        /// </summary>
        public Visibility showBucketLock
        {
            set { SetValue(showBucketLockProperty, value); }
            get { return (Visibility)GetValue(showBucketLockProperty); }
        }

        /// <summary>
        /// 仓类型显示与隐藏属性
        /// </summary>
        public Visibility showBucketImage
        {
            set { SetValue(showBucketImageProperty, value); }
            get { return (Visibility)GetValue(showBucketImageProperty); }
        }

        /// <summary>
        /// The title grid found in the current template; stays null when the template has no Grid
        /// by that name.
        /// </summary>
        private Grid BucketGrid;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            try
            {
                // GetTemplateChild returns null when the template has no element of that name,
                // leaving the click unhooked; an element of that name that is not a Grid makes the
                // cast throw, which the catch below absorbs, also leaving the click unhooked.
                BucketGrid = (Grid)this.GetTemplateChild("bucketTitle");
                // Runs on each template application, so each newly built title grid receives its
                // own handler.
                if (BucketGrid != null) { BucketGrid.MouseLeftButtonDown += new MouseButtonEventHandler(BucketGrid_MouseLeftButtonDown); }
            }
            catch (Exception)
            {
            	
            }

        }

        void BucketGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // With no subscriber the click is ignored; the values passed are read at click time,
            // so they reflect the latest TankNo and WorkOrderNO.
            if (ccClick != null)
            {
                //执行点击事件调用
                ccClick(this.TankNo, this.WorkOrderNO, null);
            }

        }

        /// <summary>
        /// 生产工单号属性
        /// </summary>
        public string WorkOrderNO
        {
            // Passed as the second argument of ccClick; empty string by default.
            set { SetValue(WorkOrderNOProperty, value); }
            get { return (string)GetValue(WorkOrderNOProperty); }
        }
    }
}
