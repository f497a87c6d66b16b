/*
 * Bundles the appearance values of a single bordered cell: the outer and inner frame's corner
 * radius, thickness and brush, a row background and foreground, a text value and a size. Every
 * member is a dependency property with a default and no logic. The look therefore comes entirely
 * from the style that WPF finds through the DefaultStyleKey override in the static constructor,
 * and that style can bind to these values.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace CustomControl
{
    public class ccSingleCell : Control
    {
        static ccSingleCell()
        {
            //使用重写依赖属性的默认值方法来为自定义控件指定对应的样式  
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ccSingleCell), new FrameworkPropertyMetadata(typeof(ccSingleCell)));
        }

        #region 外框简易属性
        /// <summary>
        /// CornerRadius(2.0) applies 2 to all four corners; giving each corner its own value needs
        /// the four-argument constructor.
        /// </summary>
        public static readonly DependencyProperty OutsideCornerRadiusProperty = DependencyProperty.Register("OutsideCornerRadius", typeof(CornerRadius), typeof(ccSingleCell), new UIPropertyMetadata(new CornerRadius(2.0)));
        /// <summary>
        /// 外框圆角，默认为2
        /// </summary>
        public CornerRadius OutsideCornerRadius
        {
            get { return (CornerRadius)GetValue(OutsideCornerRadiusProperty); }
            set { SetValue(OutsideCornerRadiusProperty, value); }
        }

        /// <summary>
        /// Thickness(2.0) means 2 on the left, top, right and bottom alike.
        /// </summary>
        public static readonly DependencyProperty OutsideThicknessProperty = DependencyProperty.Register("OutsideThickness", typeof(Thickness), typeof(ccSingleCell), new UIPropertyMetadata(new Thickness(2.0)));
        /// <summary>
        /// 外框厚度，默认为2
        /// </summary>
        public Thickness OutsideThickness
        {
            get { return (Thickness)GetValue(OutsideThicknessProperty); }
            set { SetValue(OutsideThicknessProperty, value); }
        }

        /// <summary>
        /// Brush defaults are single instances stored in the metadata, so every ccSingleCell that
        /// leaves them unset shares the same brush object.
        /// </summary>
        public static readonly DependencyProperty OutsideBrushProperty = DependencyProperty.Register("OutsideBrush", typeof(Brush), typeof(ccSingleCell), new UIPropertyMetadata(new SolidColorBrush(Colors.Black)));
        /// <summary>
        /// 线条画刷颜色，默认黑色不透明
        /// </summary>
        public Brush OutsideBrush
        {
            get { return (Brush)GetValue(OutsideBrushProperty); }
            set { SetValue(OutsideBrushProperty, value); }
        }
        #endregion

        #region 内框简易属性
        /// <summary>
        /// The inner frame defaults are half the outer ones: a radius of 1 and a thickness of 1,
        /// against 2 and 2.
        /// </summary>
        public static readonly DependencyProperty InsideCornerRadiusProperty = DependencyProperty.Register("InsideCornerRadius", typeof(CornerRadius), typeof(ccSingleCell), new UIPropertyMetadata(new CornerRadius(1.0)));
        /// <summary>
        /// 内框圆角，默认为1
        /// </summary>
        public CornerRadius InsideCornerRadius
        {
            get { return (CornerRadius)GetValue(InsideCornerRadiusProperty); }
            set { SetValue(InsideCornerRadiusProperty, value); }
        }

        public static readonly DependencyProperty InsideThicknessProperty = DependencyProperty.Register("InsideThickness", typeof(Thickness), typeof(ccSingleCell), new UIPropertyMetadata(new Thickness(1.0)));
        /// <summary>
        /// 内框厚度，默认为1
        /// </summary>
        public Thickness InsideThickness
        {
            get { return (Thickness)GetValue(InsideThicknessProperty); }
            set { SetValue(InsideThicknessProperty, value); }
        }

        /// <summary>
        /// Color.FromRgb gives full opacity, so (170, 170, 170) is the opaque aaaaaa grey that the
        /// summary names.
        /// </summary>
        public static readonly DependencyProperty InsideBrushProperty = DependencyProperty.Register("InsideBrush", typeof(Brush), typeof(ccSingleCell), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(170, 170, 170))));
        /// <summary>
        /// 内框画刷颜色，默认灰色“aaaaaa”不透明
        /// </summary>
        public Brush InsideBrush
        {
            get { return (Brush)GetValue(InsideBrushProperty); }
            set { SetValue(InsideBrushProperty, value); }
        }
        #endregion


        #region 背景行属性
        /// <summary>
        /// The row colours default to RGB (68, 77, 86) behind white text.
        /// </summary>
        public static readonly DependencyProperty BackgroundRowProperty = DependencyProperty.Register("BackgroundRow", typeof(Brush), typeof(ccSingleCell), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(68, 77, 86))));
        public Brush BackgroundRow
        {
            get { return (Brush)GetValue(BackgroundRowProperty); }
            set { SetValue(BackgroundRowProperty, value); }
        }

        public static readonly DependencyProperty ForegroundRowProperty = DependencyProperty.Register("ForegroundRow", typeof(Brush), typeof(ccSingleCell), new UIPropertyMetadata(new SolidColorBrush(Colors.White)));
        public Brush ForegroundRow
        {
            get { return (Brush)GetValue(ForegroundRowProperty); }
            set { SetValue(ForegroundRowProperty, value); }
        }
        #endregion

        /// <summary>
        /// ContentNo is plain text stored as a string; this class does not parse or check it.
        /// </summary>
        public static readonly DependencyProperty ContentNoProperty = DependencyProperty.Register("ContentNo", typeof(string), typeof(ccSingleCell), new UIPropertyMetadata(""));
        public string ContentNo
        {
            get { return (string)GetValue(ContentNoProperty); }
            set { SetValue(ContentNoProperty, value); }
        }

        /// <summary>
        /// The default must be a double literal, because an int such as 100 would not match
        /// typeof(double) and Register would throw when the type is first initialised.
        /// </summary>
        public static readonly DependencyProperty SCWidthProperty = DependencyProperty.Register("SCWidth", typeof(double), typeof(ccSingleCell), new UIPropertyMetadata(100.0));
        public double SCWidth
        {
            get { return (double)GetValue(SCWidthProperty); }
            set { SetValue(SCWidthProperty, value); }
        }

        /// <summary>
        /// With the defaults, the cell measures 100 by 16 units; these values are separate from the
        /// inherited Width and Height.
        /// </summary>
        public static readonly DependencyProperty SCHeightProperty = DependencyProperty.Register("SCHeight", typeof(double), typeof(ccSingleCell), new UIPropertyMetadata(16.0));
        public double SCHeight
        {
            get { return (double)GetValue(SCHeightProperty); }
            set { SetValue(SCHeightProperty, value); }
        }
    }
}
