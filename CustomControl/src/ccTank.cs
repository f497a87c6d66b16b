/*
 * A WPF templated control for one tank cell. Its static constructor points WPF at the cell's
 * default style in the assembly's Generic.xaml. The dependency properties carry the frame, texts
 * and flags that the template binds to. Several of them, such as MaterialNo, MaterialStock and the
 * bucket flags, have no CLR wrapper and are set only through bindings or SetValue. Once the
 * template is applied, left-button presses on the two named grids raise ccClick or ccTypeClick
 * with the cell's current tank number and work order.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace CustomControl
{
    /// <summary>
    /// Templated tank cell of the machine windows: tank number, material code, stock and the
    /// barrel type. The template draws the flags through the converters of UserClass; a click on
    /// PART_Title raises ccClick, a click on PART_Type raises ccTypeClick. BucketTitle marks the
    /// heading cell, whose texts are the column captions.
    /// </summary>
    [TemplatePart(Name = "PART_Title", Type = typeof(Grid))]
    [TemplatePart(Name = "PART_Type", Type = typeof(Grid))]
    public class ccTank : Control
    {
        /// <summary>
        /// The default style key set here makes WPF take the style keyed by typeof(ccTank) from the
        /// theme dictionary. Without it the control would keep Control's style, get no template,
        /// and OnApplyTemplate would find neither part, so neither click event could ever fire.
        /// </summary>
        static ccTank()
        {
            //使用重写依赖属性的默认值方法来为自定义控件指定对应的样式
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ccTank), new FrameworkPropertyMetadata(typeof(ccTank)));
        }

        //外框
        // width of the view's content, as ccWoBatch.ViewContentWidth (the start windows size their buckets with it)
        public static readonly DependencyProperty ViewContentWidthProperty = DependencyProperty.Register("ViewContentWidth", typeof(double), typeof(ccTank), new UIPropertyMetadata(60.0));
        public double ViewContentWidth { get { return (double)GetValue(ViewContentWidthProperty); } set { SetValue(ViewContentWidthProperty, value); } }
        /// <summary>
        /// With the outer corner radius and thickness both defaulting to zero, the outer frame
        /// draws nothing until a thickness is set, even though its brush defaults to black.
        /// </summary>
        public static readonly DependencyProperty OutsideCornerRadiusProperty = DependencyProperty.Register("OutsideCornerRadius", typeof(CornerRadius), typeof(ccTank), new UIPropertyMetadata(new CornerRadius(0)));
        public static readonly DependencyProperty OutsideThicknessProperty = DependencyProperty.Register("OutsideThickness", typeof(Thickness), typeof(ccTank), new UIPropertyMetadata(new Thickness(0)));
        public static readonly DependencyProperty OutsideBrushProperty = DependencyProperty.Register("OutsideBrush", typeof(Brush), typeof(ccTank), new UIPropertyMetadata(new SolidColorBrush(Colors.Black)));
        //内框
        public static readonly DependencyProperty InsideCornerRadiusProperty = DependencyProperty.Register("InsideCornerRadius", typeof(CornerRadius), typeof(ccTank), new UIPropertyMetadata(new CornerRadius(0)));
        /// <summary>
        /// The inner frame is likewise invisible by default. Only its brush has a non-black
        /// default, gray (170, 170, 170).
        /// </summary>
        public static readonly DependencyProperty InsideThicknessProperty = DependencyProperty.Register("InsideThickness", typeof(Thickness), typeof(ccTank), new UIPropertyMetadata(new Thickness(0)));
        public static readonly DependencyProperty InsideBrushProperty = DependencyProperty.Register("InsideBrush", typeof(Brush), typeof(ccTank), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(170, 170, 170))));
        //标题格(显示各列名称)
        public static readonly DependencyProperty BucketTitleProperty = DependencyProperty.Register("BucketTitle", typeof(bool), typeof(ccTank), new UIPropertyMetadata(false));
        //第3条分隔线宽(像素)与第4行(料槽类型)高度比例，默认为0：不设时该行不显示(后机料槽)
        public static readonly DependencyProperty RowLineWidth3Property = DependencyProperty.Register("RowLineWidth3", typeof(double), typeof(ccTank), new UIPropertyMetadata(0.0));
        public static readonly DependencyProperty RowContentWidth4Property = DependencyProperty.Register("RowContentWidth4", typeof(double), typeof(ccTank), new UIPropertyMetadata(0.0));
        //防呆锁图标显示
        public static readonly DependencyProperty ShowBucketLockProperty = DependencyProperty.Register("ShowBucketLock", typeof(Visibility), typeof(ccTank), new UIPropertyMetadata(Visibility.Collapsed));
        //仓号、物料码、库存、输送方式、工单号
        public static readonly DependencyProperty TankNoProperty = DependencyProperty.Register("TankNo", typeof(string), typeof(ccTank), new UIPropertyMetadata(""));
        public static readonly DependencyProperty MaterialNoProperty = DependencyProperty.Register("MaterialNo", typeof(string), typeof(ccTank), new UIPropertyMetadata(""));
        public static readonly DependencyProperty MaterialStockProperty = DependencyProperty.Register("MaterialStock", typeof(string), typeof(ccTank), new UIPropertyMetadata(""));
        public static readonly DependencyProperty BarrelTypeProperty = DependencyProperty.Register("BarrelType", typeof(string), typeof(ccTank), new UIPropertyMetadata(""));
        public static readonly DependencyProperty WorkOrderNOProperty = DependencyProperty.Register("WorkOrderNO", typeof(string), typeof(ccTank), new UIPropertyMetadata(""));
        //料槽类型(true 螺旋 P, false 皮带 S)、解锁、低料位、计量中
        public static readonly DependencyProperty BucketTypeProperty = DependencyProperty.Register("BucketType", typeof(bool), typeof(ccTank), new UIPropertyMetadata(false));
        /// <summary>
        /// The bool flags below default to false. ControlLevelShow and FlowShow further down
        /// default to true, so the stock row and the metering colour show unless turned off.
        /// </summary>
        public static readonly DependencyProperty BucketUnLockProperty = DependencyProperty.Register("BucketUnLock", typeof(bool), typeof(ccTank), new UIPropertyMetadata(false));
        public static readonly DependencyProperty LowLevelProperty = DependencyProperty.Register("LowLevel", typeof(bool), typeof(ccTank), new UIPropertyMetadata(false));
        public static readonly DependencyProperty MeasurementProperty = DependencyProperty.Register("Measurement", typeof(bool), typeof(ccTank), new UIPropertyMetadata(false));
        //库存行显示、计量中颜色显示(实时画面报表)
        public static readonly DependencyProperty ControlLevelShowProperty = DependencyProperty.Register("ControlLevelShow", typeof(bool), typeof(ccTank), new UIPropertyMetadata(true));
        public static readonly DependencyProperty FlowShowProperty = DependencyProperty.Register("FlowShow", typeof(bool), typeof(ccTank), new UIPropertyMetadata(true));

        /// <summary>
        /// The CLR wrappers only forward to GetValue/SetValue. Bindings and styles go straight to
        /// the dependency property and bypass any code placed in these setters.
        /// </summary>
        public CornerRadius OutsideCornerRadius
        {
            get { return (CornerRadius)GetValue(OutsideCornerRadiusProperty); }
            set { SetValue(OutsideCornerRadiusProperty, value); }
        }

        public Thickness OutsideThickness
        {
            get { return (Thickness)GetValue(OutsideThicknessProperty); }
            set { SetValue(OutsideThicknessProperty, value); }
        }

        public Brush OutsideBrush
        {
            get { return (Brush)GetValue(OutsideBrushProperty); }
            set { SetValue(OutsideBrushProperty, value); }
        }

        public CornerRadius InsideCornerRadius
        {
            get { return (CornerRadius)GetValue(InsideCornerRadiusProperty); }
            set { SetValue(InsideCornerRadiusProperty, value); }
        }

        public Thickness InsideThickness
        {
            get { return (Thickness)GetValue(InsideThicknessProperty); }
            set { SetValue(InsideThicknessProperty, value); }
        }

        public Brush InsideBrush
        {
            get { return (Brush)GetValue(InsideBrushProperty); }
            set { SetValue(InsideBrushProperty, value); }
        }

        public bool BucketTitle
        {
            get { return (bool)GetValue(BucketTitleProperty); }
            set { SetValue(BucketTitleProperty, value); }
        }

        /// <summary>
        /// A value of 0 for both this width and RowContentWidth4 is the default case described
        /// above, in which the bucket-type row is not shown.
        /// </summary>
        public double RowLineWidth3
        {
            get { return (double)GetValue(RowLineWidth3Property); }
            set { SetValue(RowLineWidth3Property, value); }
        }

        public double RowContentWidth4
        {
            get { return (double)GetValue(RowContentWidth4Property); }
            set { SetValue(RowContentWidth4Property, value); }
        }

        /// <summary>
        /// This is a Visibility rather than a bool, so callers pass Visible or Collapsed directly.
        /// It defaults to Collapsed, so the lock icon stays hidden until asked for.
        /// </summary>
        public Visibility ShowBucketLock
        {
            get { return (Visibility)GetValue(ShowBucketLockProperty); }
            set { SetValue(ShowBucketLockProperty, value); }
        }

        public string TankNo
        {
            get { return (string)GetValue(TankNoProperty); }
            set { SetValue(TankNoProperty, value); }
        }

        public string WorkOrderNO
        {
            get { return (string)GetValue(WorkOrderNOProperty); }
            set { SetValue(WorkOrderNOProperty, value); }
        }

        //仓号单击、料槽类型单击
        public delegate void OnClickEventArgs(string BucketNO, string WorkOrderNo, object obj);
        /// <summary>
        /// Both events share one signature, with the tank number, the work order and the cell
        /// itself as the object argument. They stay null until a handler is attached.
        /// </summary>
        public event OnClickEventArgs ccClick;
        public event OnClickEventArgs ccTypeClick;

        /// <summary>
        /// WPF calls this each time a template is applied. The parts are fetched with "as Grid", so
        /// a missing part or one of another type simply gets no handler instead of throwing.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The base call comes first so the control's template state is complete before its
            // parts are hooked up.
            base.OnApplyTemplate();
            Grid title = GetTemplateChild("PART_Title") as Grid;
            if (title != null)
                title.MouseLeftButtonDown += new MouseButtonEventHandler(Title_MouseLeftButtonDown);
            Grid type = GetTemplateChild("PART_Type") as Grid;
            if (type != null)
                type.MouseLeftButtonDown += new MouseButtonEventHandler(Type_MouseLeftButtonDown);
        }

        /// <summary>
        /// Both clicks pass the tank number and work order at the moment of the click, and the cell.
        /// </summary>
        private void Title_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // With no subscriber the press does nothing. Otherwise the values are read at click
            // time, so a binding that has since changed TankNo or WorkOrderNO passes the new
            // values, not those at template time.
            if (ccClick != null)
                ccClick(TankNo, WorkOrderNO, this);
        }

        /// <summary>
        /// This mirrors the title handler but raises ccTypeClick, so subscribers can tell a press
        /// on the bucket-type grid from one on the title grid while receiving the same arguments.
        /// </summary>
        private void Type_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ccTypeClick != null)
                ccTypeClick(TankNo, WorkOrderNO, this);
        }
    }
}
