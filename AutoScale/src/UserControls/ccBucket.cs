/*
 * Draws one bucket tile as a templated WPF control: a default style supplies the visual template,
 * and OnApplyTemplate finds its named parts and binds their properties back to this control. Two
 * kinds of state feed those bindings: plain properties that raise PropertyChanged (border sizes
 * and brushes, images, visibilities) and dependency properties (bucket, material and stock texts,
 * work order, status brushes). Each status flag is a pair of dependency properties plus a CLR
 * setter that turns the bool into an image or a brush. Clicking the bucket grid raises ccClick
 * with the bucket and work order numbers. Values may be set before the template exists, because
 * each binding reads the current value when it is attached.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.ComponentModel;

namespace AutoScale.UserControls
{
    /// <summary>
    /// These attributes only declare the part names the template is expected to contain; nothing
    /// enforces them, and OnApplyTemplate looks up each name again and skips any part the template
    /// lacks.
    /// </summary>
    [TemplatePart(Name = "PART_BucketGrid", Type = typeof(Grid))]
    [TemplatePart(Name = "PART_BucketImage", Type = typeof(Image))]

    [TemplatePart(Name = "PART_LockBucketIco", Type = typeof(Image))]

    [TemplatePart(Name = "PART_InsideBorder", Type = typeof(Border))]
    [TemplatePart(Name = "PART_LowLevelBorder", Type = typeof(Border))]
    [TemplatePart(Name = "PART_MeasurementBorder", Type = typeof(Border))]

    [TemplatePart(Name = "PART_BucketNOTitleTextBlock", Type = typeof(TextBlock))]
    [TemplatePart(Name = "PART_MaterialNOTitleTextBlock", Type = typeof(TextBlock))]
    [TemplatePart(Name = "PART_MaterialStockTitleTextBlock", Type = typeof(TextBlock))]
    [TemplatePart(Name = "PART_BucketTypeTitleTextBlock", Type = typeof(TextBlock))]

    [TemplatePart(Name = "PART_BucketNOTextBlock", Type = typeof(TextBlock))]
    [TemplatePart(Name = "PART_MaterialNOTextBlock", Type = typeof(TextBlock))]
    [TemplatePart(Name = "PART_MaterialStockTextBlock", Type = typeof(TextBlock))]

    [TemplatePart(Name = "PART_BucketTitleGrid", Type = typeof(Grid))]

    [TemplatePart(Name = "PART_OutsideBorder", Type = typeof(Border))]



    /// <summary>
    /// 斗
    /// </summary>
    /// 
    public class ccBucket : Control,INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The string passed here must match a property name exactly, because the bindings created
        /// in OnApplyTemplate listen for these names to refresh the template parts.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// 外边框圆角值
        /// </summary>
        private CornerRadius _OutsideCornerRadius = new CornerRadius(0);
        /// <summary>
        /// 内边框圆角值
        /// </summary>
        private CornerRadius _InsideCornerRadius = new CornerRadius(0);
        /// <summary>
        /// 外边框厚度值
        /// </summary>
        private Thickness _OutsideThickness = new Thickness(0);
        /// <summary>
        /// 内边框厚度值
        /// </summary>
        private Thickness _InsideThickness = new Thickness(0);
        /// <summary>
        /// 内边框画刷
        /// </summary>
        private Brush _InsideBrush = new SolidColorBrush(Color.FromRgb(170, 170, 170));
        /// <summary>
        /// 外边框画刷
        /// </summary>
        private Brush _OutsideBrush = new SolidColorBrush(Colors.Black);



        /// <summary>
        /// 外边框圆角值
        /// </summary>
        public CornerRadius OutsideCornerRadius
        {
            get
            {
                return this._OutsideCornerRadius;
            }
            // The setter raises PropertyChanged on every assignment, even when the value is
            // unchanged, so the bound border is refreshed each time.
            set
            {
                this._OutsideCornerRadius = value;
                OnPropertyChanged("OutsideCornerRadius");
            }
        }
        /// <summary>
        /// 内边框圆角值
        /// </summary>
        public CornerRadius InsideCornerRadius
        {
            get
            {
                return this._InsideCornerRadius;
            }
            set
            {
                this._InsideCornerRadius = value;
                OnPropertyChanged("InsideCornerRadius");
            }
        }
        /// <summary>
        /// 外边框厚度值
        /// </summary>
        public Thickness OutsideThickness
        {
            get
            {
                return this._OutsideThickness;
            }
            set
            {
                this._OutsideThickness = value;
                OnPropertyChanged("OutsideThickness");
            }
        }
        /// <summary>
        /// 内边框厚度值
        /// </summary>
        public Thickness InsideThickness
        {
            get
            {
                return this._InsideThickness;
            }
            set
            {
                this._InsideThickness = value;
                OnPropertyChanged("InsideThickness");
            }
        }

        /// <summary>
        /// 内边框画刷
        /// </summary>
        public Brush InsideBrush
        {
            get
            {
                return this._InsideBrush;
            }
            set
            {
                this._InsideBrush = value;
                OnPropertyChanged("InsideBrush");
            }
        }
        /// <summary>
        /// 外边框画刷
        /// </summary>
        public Brush OutsideBrush
        {
            get
            {
                return this._OutsideBrush;
            }
            set
            {
                this._OutsideBrush = value;
                OnPropertyChanged("OutsideBrush");
            }
        }

        /// <summary>
        /// Each instance builds its own BitmapImage objects; BucketType and BucketLock switch
        /// between these fields and never reload the files.
        /// </summary>
        BitmapImage HelixBucketImageSource = new BitmapImage(new Uri("../../Images/Helix.png", UriKind.Relative));
        BitmapImage PulleyBucketImageSource = new BitmapImage(new Uri("../../Images/Pulley.png", UriKind.Relative));

        BitmapImage LockBucketImageSource = new BitmapImage(new Uri("../../Images/Lock2.png", UriKind.Relative));
        BitmapImage UnLockBucketImageSource = new BitmapImage(new Uri("../../Images/UnLock2.png", UriKind.Relative));
        

        /// <summary>
        /// Assigned to LowLevelBrush when LowLevel becomes true; false clears the brush to null
        /// instead.
        /// </summary>
        System.Windows.Media.Brush OKLowLevelBrush= new SolidColorBrush(Colors.Red);//低料位
        /// <summary>
        /// Assigned to MeasurementBrush when Measurement becomes true; false clears it to null.
        /// </summary>
        System.Windows.Media.Brush OKMeasurementBrush= new SolidColorBrush(Color.FromRgb(0,254,0));//计量中

        /// <summary>
        /// true 螺旋
        /// false皮带
        /// </summary>
        public static readonly DependencyProperty xBucketTypeBool = DependencyProperty.Register(
            "BucketTypeBool",//属性名
            typeof(bool),//属性类型
            typeof(ccBucket),//依赖属性注册的所有者
            new UIPropertyMetadata(false)//属性元数据
            );
        //属性原数据中的属性值修改时触发的回调函数，种类有OnValueChanged、CoercionCallback和ValidateCallback
        public static readonly DependencyProperty xBucketType = DependencyProperty.Register(
            "BucketType",//属性名
            typeof(bool),//属性类型
            typeof(ccBucket),//依赖属性注册的所有者
            new PropertyMetadata(false, new PropertyChangedCallback(OnValueChanged))//属性元数据
            );
        /// <summary>
        /// Runs whenever the effective value of xBucketType changes by any route (binding, style,
        /// SetValue) and sends the new value through the BucketType setter, so the image follows
        /// the dependency property. WPF calls it only on a real change, so repeating the same value
        /// does nothing here.
        /// </summary>
        static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ccBucket Obj = (ccBucket)d;
            Obj.BucketType = (bool)e.NewValue;
        }
        /// <summary>
        /// The getter reads xBucketTypeBool, not xBucketType, so it reports the last value that
        /// went through this setter. Setting xBucketTypeBool directly changes neither the image nor
        /// xBucketType.
        /// </summary>
        public bool BucketType
        {
            get { return (bool)GetValue(xBucketTypeBool); }
            set
            {
                // Both properties are updated: SetValue for the value the getter returns, and
                // SetCurrentValue for xBucketType, which changes its value without removing a
                // binding placed on it.
                SetValue(xBucketTypeBool, value);
                // When this setter was entered from OnValueChanged, xBucketType already holds this
                // value, so SetCurrentValue makes no change and the callback does not run again;
                // this is what stops the loop between setter and callback.
                SetCurrentValue(xBucketType, value);
                // Example: assigning true sets both properties, picks HelixBucketImageSource, and
                // BucketImageSource raises PropertyChanged, which updates PART_BucketImage through
                // its binding.
                if (value)//true螺旋
                {
                    BucketImageSource = HelixBucketImageSource;
                }
                else//皮带
                {
                    BucketImageSource = PulleyBucketImageSource;
                }

            }
        }
        /// <summary>
        /// 图片路径
        /// </summary>
        private ImageSource _BucketImageSource =new BitmapImage(new Uri("../../Images/Pulley.png", UriKind.Relative));
        /// <summary>
        /// The starting image is the one used for false, which matches the false default of
        /// BucketType, so a bucket whose type is never set still shows the right picture.
        /// </summary>
        public ImageSource BucketImageSource
        {
            get
            {
                return this._BucketImageSource;
            }
            set
            {
                this._BucketImageSource = value;
                OnPropertyChanged("BucketImageSource");
            }
        }

        /// <summary>
        /// 显示斗
        /// </summary>
        private Visibility _showBucket = Visibility.Visible;
        /// <summary>
        /// Bound to the visibility of PART_BucketGrid and of the three value text blocks; defaults
        /// to Visible.
        /// </summary>
        public Visibility showBucket
        {
            get
            {
                return this._showBucket;
            }
            set
            {
                this._showBucket = value;
                OnPropertyChanged("showBucket");
            }
        }

        private Visibility _NotshowBucket = Visibility.Visible;
        /// <summary>
        /// Bound to the visibility of PART_BucketTitleGrid and of the three title text blocks, so
        /// showBucket and NotshowBucket switch the value area and the title area independently;
        /// both default to Visible.
        /// </summary>
        public Visibility NotshowBucket
        {
            get
            {
                return this._NotshowBucket;
            }
            set
            {
                this._NotshowBucket = value;
                OnPropertyChanged("NotshowBucket");
            }
        }

        /// <summary>
        /// 斗号
        /// </summary>
        public static readonly DependencyProperty xBucketNO = DependencyProperty.Register(
            "BucketNO",//属性名
            typeof(string),//属性类型
            typeof(ccBucket),//依赖属性注册的所有者
            new UIPropertyMetadata("")//属性元数据
            );
        /// <summary>
        /// Empty by default; OnApplyTemplate binds it to the text of PART_BucketNOTextBlock, and
        /// the click handler passes it to ccClick.
        /// </summary>
        public string BucketNO
        {
            get { return (string)GetValue(xBucketNO); }
            set { SetValue(xBucketNO, value); }
        }

        /// <summary>
        /// 物料号
        /// </summary>
        public static readonly DependencyProperty xMaterialNO = DependencyProperty.Register(
            "MaterialNO",//属性名
            typeof(string),//属性类型
            typeof(ccBucket),//依赖属性注册的所有者
            new UIPropertyMetadata("")//属性元数据
            );
        /// <summary>
        /// Shown in PART_MaterialNOTextBlock through a binding; empty by default.
        /// </summary>
        public string MaterialNO
        {
            get { return (string)GetValue(xMaterialNO); }
            set { SetValue(xMaterialNO, value); }
        }
        /// <summary>
        /// 储量
        /// </summary>
        public static readonly DependencyProperty xMaterialStock = DependencyProperty.Register(
            "MaterialStock",//属性名
            typeof(string),//属性类型
            typeof(ccBucket),//依赖属性注册的所有者
            new UIPropertyMetadata("")//属性元数据
            );
        /// <summary>
        /// Held as a string and shown unchanged in PART_MaterialStockTextBlock; no number
        /// formatting happens here.
        /// </summary>
        public string MaterialStock
        {
            get { return (string)GetValue(xMaterialStock); }
            set { SetValue(xMaterialStock, value); }
        }
        /// <summary>
        /// 低料位
        /// true低料位色
        /// </summary>
        public static readonly DependencyProperty xLowLevelBool = DependencyProperty.Register(
            "LowLevelBool",//属性名
            typeof(bool),//属性类型
            typeof(ccBucket),//依赖属性注册的所有者
            new UIPropertyMetadata(false)//属性元数据
            );
        //属性原数据中的属性值修改时触发的回调函数，种类有OnValueChanged、CoercionCallback和ValidateCallback
        public static readonly DependencyProperty xLowLevel = DependencyProperty.Register(
            "LowLevel",//属性名
            typeof(bool),//属性类型
            typeof(ccBucket),//依赖属性注册的所有者
            new PropertyMetadata(false, new PropertyChangedCallback(OnLowLevelValueChanged))//属性元数据
            );
        /// <summary>
        /// Same pattern as OnValueChanged: a real change of xLowLevel is forwarded to the LowLevel
        /// setter, which sets the brush.
        /// </summary>
        static void OnLowLevelValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ccBucket Obj = (ccBucket)d;
            Obj.LowLevel = (bool)e.NewValue;
        }
        /// <summary>
        /// The getter reads xLowLevelBool; the setter writes both properties, then sets
        /// LowLevelBrush to OKLowLevelBrush for true or null for false.
        /// </summary>
        public bool LowLevel
        {
            get { return (bool)GetValue(xLowLevelBool); }
            set
            {
                SetValue(xLowLevelBool, value);
                SetCurrentValue(xLowLevel, value);
                if (value)
                {
                    LowLevelBrush = OKLowLevelBrush;
                }
                else
                {
                    // A null brush leaves PART_LowLevelBorder with no background, so nothing is
                    // drawn there until LowLevel is true.
                    LowLevelBrush = null;
                }
            }
        }

        /// <summary>
        /// 低料位状态
        /// </summary>
        private static Brush _LowLevelBrush = null;
        /// <summary>
        /// The static field is read once, at registration, as the default value; assigning to
        /// _LowLevelBrush later does not change this default.
        /// </summary>
        public static readonly DependencyProperty xLowLevelBrush =
        DependencyProperty.Register("LowLevelBrush", typeof(Brush), typeof(ccBucket), new UIPropertyMetadata(_LowLevelBrush));
        /// <summary>
        /// Bound to the background of PART_LowLevelBorder; it can also be set directly, but the
        /// next LowLevel assignment overwrites it.
        /// </summary>
        public Brush LowLevelBrush
        {
            get { return (Brush)GetValue(xLowLevelBrush); }
            set { SetValue(xLowLevelBrush, value); }
        }


        /// <summary>
        /// 计量中
        /// true计量
        /// </summary>
        public static readonly DependencyProperty xMeasurementBool = DependencyProperty.Register(
            "MeasurementBool",//属性名
            typeof(bool),//属性类型
            typeof(ccBucket),//依赖属性注册的所有者
            new UIPropertyMetadata(false)//属性元数据
            );
        //属性原数据中的属性值修改时触发的回调函数，种类有OnValueChanged、CoercionCallback和ValidateCallback
        public static readonly DependencyProperty xMeasurement = DependencyProperty.Register(
            "Measurement",//属性名
            typeof(bool),//属性类型
            typeof(ccBucket),//依赖属性注册的所有者
            new PropertyMetadata(false, new PropertyChangedCallback(OnMeasurementValueChanged))//属性元数据
            );
        /// <summary>
        /// Forwards a real change of xMeasurement to the Measurement setter, in the same way as the
        /// other two callbacks.
        /// </summary>
        static void OnMeasurementValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ccBucket Obj = (ccBucket)d;
            Obj.Measurement = (bool)e.NewValue;
        }
        /// <summary>
        /// Works like LowLevel: xMeasurementBool backs the getter, and the value chooses between
        /// OKMeasurementBrush and null for MeasurementBrush.
        /// </summary>
        public bool Measurement
        {
            get { return (bool)GetValue(xMeasurementBool); }
            set
            {
                SetValue(xMeasurementBool, value);
                SetCurrentValue(xMeasurement, value);
                if (value)
                {
                    MeasurementBrush = OKMeasurementBrush;                  
                }
                else
                {
                    MeasurementBrush = null;
                }
            }
        }
        /// <summary>
        /// 计量中状态
        /// </summary>
        private static Brush _MeasurementBrush = null;
        /// <summary>
        /// The default comes from the static null field at registration, so PART_MeasurementBorder
        /// starts with no background.
        /// </summary>
        public static readonly DependencyProperty xMeasurementBrush =
        DependencyProperty.Register("MeasurementBrush", typeof(Brush), typeof(ccBucket), new UIPropertyMetadata(_MeasurementBrush));
        public Brush MeasurementBrush
        {
            get { return (Brush)GetValue(xMeasurementBrush); }
            set { SetValue(xMeasurementBrush, value); }
        }

        /// <summary>
        /// 是否锁斗
        /// </summary>
        public static readonly DependencyProperty xBucketLockBool = DependencyProperty.Register(
            "BucketLockBool",//属性名
            typeof(bool),//属性类型
            typeof(ccBucket),//依赖属性注册的所有者
            new UIPropertyMetadata(false)//属性元数据
            );
        //属性原数据中的属性值修改时触发的回调函数，种类有OnValueChanged、CoercionCallback和ValidateCallback
        public static readonly DependencyProperty xBucketLock = DependencyProperty.Register(
            "BucketLock",//属性名
            typeof(bool),//属性类型
            typeof(ccBucket),//依赖属性注册的所有者
            new PropertyMetadata(false, new PropertyChangedCallback(OnBucketLockValueChanged))//属性元数据
            );
        /// <summary>
        /// Forwards a real change of xBucketLock to the BucketLock setter, which swaps the lock
        /// icon.
        /// </summary>
        static void OnBucketLockValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ccBucket Obj = (ccBucket)d;
            Obj.BucketLock = (bool)e.NewValue;
        }
        /// <summary>
        /// The getter reads xBucketLockBool. Here true selects UnLockBucketImageSource and false
        /// selects LockBucketImageSource.
        /// </summary>
        public bool BucketLock
        {
            get { return (bool)GetValue(xBucketLockBool); }
            set
            {
                SetValue(xBucketLockBool, value);
                SetCurrentValue(xBucketLock, value);
                if (value)//true解锁
                {
                    BucketLockImageSource = UnLockBucketImageSource;
                }
                else
                {
                    BucketLockImageSource = LockBucketImageSource;
                }
            }
        }
        /// <summary>
        /// 图片路径
        /// </summary>
        private ImageSource _BucketLockImageSource = new BitmapImage(new Uri("../../Images/Lock2.png", UriKind.Relative));
        /// <summary>
        /// Starts with the image used for false, which matches the false default of BucketLock;
        /// bound to the source of PART_LockBucketIco.
        /// </summary>
        public ImageSource BucketLockImageSource
        {
            get
            {
                return this._BucketLockImageSource;
            }
            set
            {
                this._BucketLockImageSource = value;
                OnPropertyChanged("BucketLockImageSource");
            }
        }
       
        /// <summary>
        /// Defaults to Hidden, so the lock icon stays invisible but keeps its layout space until
        /// this is set to Visible; bound to the visibility of PART_LockBucketIco.
        /// </summary>
        public static readonly DependencyProperty xshowBucketLock = DependencyProperty.Register(
            "showBucketLock",//属性名
            typeof(Visibility),//属性类型
            typeof(ccBucket),//依赖属性注册的所有者
            new UIPropertyMetadata(Visibility.Hidden)//属性元数据
            );
        public Visibility showBucketLock
        {
            get { return (Visibility)GetValue(xshowBucketLock); }
            set { SetValue(xshowBucketLock, value); }
        }

        /// <summary>
        /// 单据号
        /// </summary>
        public static readonly DependencyProperty xWorkOrderNO = DependencyProperty.Register(
            "WorkOrderNO",//属性名
            typeof(string),//属性类型
            typeof(ccBucket),//依赖属性注册的所有者
            new UIPropertyMetadata("")//属性元数据
            );
        /// <summary>
        /// No template part shows this value; it only travels out through ccClick.
        /// </summary>
        public string WorkOrderNO
        {
            get { return (string)GetValue(xWorkOrderNO); }
            set { SetValue(xWorkOrderNO, value); }
        }

        /// <summary>
        /// 斗按键事件，返回斗号、单据号
        /// </summary>
        /// <param name="BucketNO"></param>
        public delegate void OnClickEventArgs(string BucketNO, string WorkOrderNo, object obj);
        /// <summary>
        /// Raised from BucketGrid_MouseLeftButtonDown, which passes BucketNO, WorkOrderNO and null
        /// as the third argument. If the template has no PART_BucketGrid, no click handler is
        /// attached and the event never fires.
        /// </summary>
        public event OnClickEventArgs ccClick;

        /// <summary>
        /// Overriding DefaultStyleKey makes WPF apply the default style keyed by the ccBucket type,
        /// which supplies the template that holds the PART_ elements.
        /// </summary>
        static ccBucket()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ccBucket), new FrameworkPropertyMetadata(typeof(ccBucket)));            
        }
        /// <summary>
        /// These fields are filled by OnApplyTemplate; each one stays null before a template is
        /// applied or when the template lacks that part, which is why every use below checks for
        /// null first.
        /// </summary>
        Border OutsideBorder;
        Border InsideBorder;

        Border MeasurementBorder;//计量中
        Border LowLevelBorder;//低料位

        TextBlock BucketNOTitleTextBlock;//斗号标题
        TextBlock MaterialNOTitleTextBlock;//物料标题
        TextBlock MaterialStockTitleTextBlock;//库存标题
        TextBlock BucketTypeTitleTextBlock;//类型标题

        TextBlock BucketNOTextBlock;//斗号
        TextBlock MaterialNOTextBlock;//物料
        TextBlock MaterialStockTextBlock;//库存

        Grid BucketTitleGrid;
        Grid BucketGrid;
        Image BucketImage;
        Image LockBucketIco;
        /// <summary>
        /// Each time a template is applied, the named parts are fetched again and bound with Source
        /// set to this control, so each part follows the matching property. A missing part gives
        /// null and is skipped. A part of the wrong type makes its cast throw; the empty catch ends
        /// the method there, so the parts handled after it stay unbound.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            try
            {
                OutsideBorder = (Border)this.GetTemplateChild("PART_OutsideBorder");
                InsideBorder = (Border)this.GetTemplateChild("PART_InsideBorder");

                LowLevelBorder = (Border)this.GetTemplateChild("PART_LowLevelBorder");
                MeasurementBorder = (Border)this.GetTemplateChild("PART_MeasurementBorder");
                BucketNOTitleTextBlock = (TextBlock)this.GetTemplateChild("PART_BucketNOTitleTextBlock");
                MaterialNOTitleTextBlock = (TextBlock)this.GetTemplateChild("PART_MaterialNOTitleTextBlock");
                MaterialStockTitleTextBlock = (TextBlock)this.GetTemplateChild("PART_MaterialStockTitleTextBlock");
                BucketTypeTitleTextBlock = (TextBlock)this.GetTemplateChild("PART_BucketTypeTitleTextBlock");

                BucketNOTextBlock = (TextBlock)this.GetTemplateChild("PART_BucketNOTextBlock");
                MaterialNOTextBlock = (TextBlock)this.GetTemplateChild("PART_MaterialNOTextBlock");
                MaterialStockTextBlock = (TextBlock)this.GetTemplateChild("PART_MaterialStockTextBlock");
                BucketTitleGrid = (Grid)this.GetTemplateChild("PART_BucketTitleGrid");
                BucketGrid = (Grid)this.GetTemplateChild("PART_BucketGrid");
                BucketImage = (Image)this.GetTemplateChild("PART_BucketImage");
                LockBucketIco = (Image)this.GetTemplateChild("PART_LockBucketIco");
                // The binding paths here must match the names raised by OnPropertyChanged; plain
                // properties notify through PropertyChanged, and dependency properties notify
                // bindings by themselves.
                if (null != InsideBorder)
                {
                    Binding InsideThicknessBinding = new Binding("InsideThickness");
                    InsideThicknessBinding.Source = this;
                    BindingOperations.SetBinding(this.InsideBorder, Border.BorderThicknessProperty, InsideThicknessBinding);

                    Binding InsideCornerRadiusBinding = new Binding("InsideCornerRadius");
                    InsideCornerRadiusBinding.Source = this;
                    BindingOperations.SetBinding(this.InsideBorder, Border.CornerRadiusProperty, InsideCornerRadiusBinding);

                    Binding InsideBrushBinding = new Binding("InsideBrush");
                    InsideBrushBinding.Source = this;
                    BindingOperations.SetBinding(this.InsideBorder, Border.BorderBrushProperty, InsideBrushBinding);
                }
                if (null != OutsideBorder)
                {
                    Binding OutsideThicknessBinding = new Binding("OutsideThickness");
                    OutsideThicknessBinding.Source = this;
                    BindingOperations.SetBinding(this.OutsideBorder, Border.BorderThicknessProperty, OutsideThicknessBinding);

                    Binding OutsideCornerRadiusBinding = new Binding("OutsideCornerRadius");
                    OutsideCornerRadiusBinding.Source = this;
                    BindingOperations.SetBinding(this.OutsideBorder, Border.CornerRadiusProperty, OutsideCornerRadiusBinding);

                    Binding OutsideBrushBinding = new Binding("OutsideBrush");
                    OutsideBrushBinding.Source = this;
                    BindingOperations.SetBinding(this.OutsideBorder, Border.BorderBrushProperty, OutsideBrushBinding);
                }
                // Only the background is bound, so LowLevel and Measurement show through these
                // borders' fill colours.
                if (null != LowLevelBorder)
                {
                    Binding LowLevelBrushBinding = new Binding("LowLevelBrush");
                    LowLevelBrushBinding.Source = this;
                    BindingOperations.SetBinding(this.LowLevelBorder, Border.BackgroundProperty, LowLevelBrushBinding);
                }
                if (null != MeasurementBorder)
                {
                    Binding MeasurementBrushBinding = new Binding("MeasurementBrush");
                    MeasurementBrushBinding.Source = this;
                    BindingOperations.SetBinding(this.MeasurementBorder, Border.BackgroundProperty, MeasurementBrushBinding);
                }

                // The title grid and the title text blocks below follow NotshowBucket, while the
                // bucket grid and the value text blocks follow showBucket.
                if (null != BucketTitleGrid)
                {
                    Binding NotshowBucketBinding = new Binding("NotshowBucket");
                    NotshowBucketBinding.Source = this;
                    BindingOperations.SetBinding(this.BucketTitleGrid, Grid.VisibilityProperty, NotshowBucketBinding);
                }

                if (null != BucketGrid)
                {
                    Binding showBucketBinding = new Binding("showBucket");
                    showBucketBinding.Source = this;
                    BindingOperations.SetBinding(this.BucketGrid, Grid.VisibilityProperty, showBucketBinding);
                    // The click handler is attached to the newly fetched grid, so clicks register
                    // only after a template containing PART_BucketGrid has been applied.
                    BucketGrid.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(BucketGrid_MouseLeftButtonDown);
                }

                if (null != BucketImage)
                {
                    Binding BucketImageSourceBinding = new Binding("BucketImageSource");
                    BucketImageSourceBinding.Source = this;
                    BindingOperations.SetBinding(this.BucketImage, Image.SourceProperty, BucketImageSourceBinding);
                }

                // The lock icon takes both its image and its visibility from this control:
                // BucketLock picks the picture and showBucketLock decides whether it is shown.
                if (null != LockBucketIco)
                {
                    Binding BucketLockImageSourceBinding = new Binding("BucketLockImageSource");
                    BucketLockImageSourceBinding.Source = this;
                    BindingOperations.SetBinding(this.LockBucketIco, Image.SourceProperty, BucketLockImageSourceBinding);

                    Binding showBucketLockBinding = new Binding("showBucketLock");
                    showBucketLockBinding.Source = this;
                    BindingOperations.SetBinding(this.LockBucketIco, Image.VisibilityProperty, showBucketLockBinding);
                }

                // PART_BucketTypeTitleTextBlock is fetched above but gets no binding, so its look
                // comes from the template alone.
                if (null != BucketNOTitleTextBlock)
                {
                    Binding NotshowBucketBinding = new Binding("NotshowBucket");
                    NotshowBucketBinding.Source = this;
                    BindingOperations.SetBinding(this.BucketNOTitleTextBlock, TextBlock.VisibilityProperty, NotshowBucketBinding);
                }
                if (null != MaterialNOTitleTextBlock)
                {
                    Binding NotshowBucketBinding = new Binding("NotshowBucket");
                    NotshowBucketBinding.Source = this;
                    BindingOperations.SetBinding(this.MaterialNOTitleTextBlock, TextBlock.VisibilityProperty, NotshowBucketBinding);
                }
                if (null != MaterialStockTitleTextBlock)
                {
                    Binding NotshowBucketBinding = new Binding("NotshowBucket");
                    NotshowBucketBinding.Source = this;
                    BindingOperations.SetBinding(this.MaterialStockTitleTextBlock, TextBlock.VisibilityProperty, NotshowBucketBinding);
                }

                // Each value text block gets two bindings: its visibility from showBucket and its
                // text from the matching dependency property.
                if (null != BucketNOTextBlock)
                {
                    Binding showBucketBinding = new Binding("showBucket");
                    showBucketBinding.Source = this;
                    BindingOperations.SetBinding(this.BucketNOTextBlock, TextBlock.VisibilityProperty, showBucketBinding);


                    Binding BucketNOBinding = new Binding("BucketNO");
                    BucketNOBinding.Source = this;
                    BindingOperations.SetBinding(this.BucketNOTextBlock, TextBlock.TextProperty, BucketNOBinding);
                }
                if (null != MaterialNOTextBlock)
                {
                    Binding showBucketBinding = new Binding("showBucket");
                    showBucketBinding.Source = this;
                    BindingOperations.SetBinding(this.MaterialNOTextBlock, TextBlock.VisibilityProperty, showBucketBinding);


                    Binding MaterialNOBinding = new Binding("MaterialNO");
                    MaterialNOBinding.Source = this;
                    BindingOperations.SetBinding(this.MaterialNOTextBlock, TextBlock.TextProperty, MaterialNOBinding);
                }
                if (null != MaterialStockTextBlock)
                {
                    Binding showBucketBinding = new Binding("showBucket");
                    showBucketBinding.Source = this;
                    BindingOperations.SetBinding(this.MaterialStockTextBlock, TextBlock.VisibilityProperty, showBucketBinding);



                    Binding MaterialStockBinding = new Binding("MaterialStock");
                    MaterialStockBinding.Source = this;
                    BindingOperations.SetBinding(this.MaterialStockTextBlock, TextBlock.TextProperty, MaterialStockBinding);
                }
                

            }
            catch (Exception){}
        }
        /// <summary>
        /// Raises ccClick only when a handler is attached; the third argument is always null here.
        /// </summary>
        void BucketGrid_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (this.ccClick != null)
            {
                this.ccClick(BucketNO, WorkOrderNO, null);
            }
        }
        /// <summary>
        /// The base call comes first so that the standard handling of a size change still runs; the
        /// method reads the new width and height and returns early when either is zero or less.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            try
            {
                double width = sizeInfo.NewSize.Width;
                double height = sizeInfo.NewSize.Height;
                if (width <= 0 || height <= 0) return;
            }
            catch (Exception)
            {
            }
        }







    }
}
