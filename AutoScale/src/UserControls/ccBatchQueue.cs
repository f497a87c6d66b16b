/*
 * A WPF lookless control that holds the values and styling for one batch queue display, for a
 * style keyed by its type to show. Every setting is a dependency property: border geometry and
 * brushes for the top and bottom areas, six background and six foreground row brushes, and six
 * display strings. The only logic is in two write-only flags, BatchAlarm and ScaleAlarm. Each
 * turns one bool into a visibility and a brush, switching between a shared red brush and the
 * current ForegroundRow4 or ForegroundRow2 value. Those two setters are also the only place that
 * raises PropertyChanged.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace AutoScale.UserControls
{
    //批次输入队列
    public class ccBatchQueue : Control, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// All state lives in dependency properties with registered defaults, so the instance
        /// constructor has nothing to set up.
        /// </summary>
        public ccBatchQueue()
        {
        }
        static ccBatchQueue()
        {
            // Makes the default style lookup use this type as its key; the class builds no visuals
            // in code, so its appearance depends entirely on that style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ccBatchQueue), new FrameworkPropertyMetadata(typeof(ccBatchQueue)));
            // One red brush serves every instance as the alarm colour, built once before any
            // instance exists.
            NGCurrentForeground = new SolidColorBrush(Colors.Red);
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised only by the BatchAlarm and ScaleAlarm setters; the dependency properties below
        /// notify bindings through the property system without this event.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invokes the handlers with this control as sender; when no handler is attached it does
        /// nothing.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (null != PropertyChanged)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region Static Field
        /// <summary>
        /// Static, so all instances share this one brush object.
        /// </summary>
        static Brush NGCurrentForeground;
        #endregion

        #region Dependency Property
        /// <summary>
        /// Border settings for the top and bottom areas, each split into outside and inside parts.
        /// Corner radii and thicknesses default to zero, outside brushes to black and inside
        /// brushes to grey (170,170,170). A default held in metadata is one object shared by every
        /// instance that has not set its own value.
        /// </summary>
        public static readonly DependencyProperty TopOutsideCornerRadiusProperty = DependencyProperty.Register("TopOutsideCornerRadius", typeof(CornerRadius), typeof(ccBatchQueue), new UIPropertyMetadata(new CornerRadius(0)));
        public static readonly DependencyProperty TopOutsideThicknessProperty = DependencyProperty.Register("TopOutsideThickness", typeof(Thickness), typeof(ccBatchQueue), new UIPropertyMetadata(new Thickness(0)));
        public static readonly DependencyProperty TopOutsideBrushProperty = DependencyProperty.Register("TopOutsideBrush", typeof(Brush), typeof(ccBatchQueue), new UIPropertyMetadata(new SolidColorBrush(Colors.Black)));
        public static readonly DependencyProperty TopInsideCornerRadiusProperty = DependencyProperty.Register("TopInsideCornerRadius", typeof(CornerRadius), typeof(ccBatchQueue), new UIPropertyMetadata(new CornerRadius(0)));
        public static readonly DependencyProperty TopInsideThicknessProperty = DependencyProperty.Register("TopInsideThickness", typeof(Thickness), typeof(ccBatchQueue), new UIPropertyMetadata(new Thickness(0)));
        public static readonly DependencyProperty TopInsideBrushProperty = DependencyProperty.Register("TopInsideBrush", typeof(Brush), typeof(ccBatchQueue), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(170, 170, 170))));
        public static readonly DependencyProperty BottomOutsideCornerRadiusProperty = DependencyProperty.Register("BottomOutsideCornerRadius", typeof(CornerRadius), typeof(ccBatchQueue), new UIPropertyMetadata(new CornerRadius(0)));
        public static readonly DependencyProperty BottomOutsideThicknessProperty = DependencyProperty.Register("BottomOutsideThickness", typeof(Thickness), typeof(ccBatchQueue), new UIPropertyMetadata(new Thickness(0)));
        public static readonly DependencyProperty BottomOutsideBrushProperty = DependencyProperty.Register("BottomOutsideBrush", typeof(Brush), typeof(ccBatchQueue), new UIPropertyMetadata(new SolidColorBrush(Colors.Black)));
        public static readonly DependencyProperty BottomInsideCornerRadiusProperty = DependencyProperty.Register("BottomInsideCornerRadius", typeof(CornerRadius), typeof(ccBatchQueue), new UIPropertyMetadata(new CornerRadius(0)));
        public static readonly DependencyProperty BottomInsideThicknessProperty = DependencyProperty.Register("BottomInsideThickness", typeof(Thickness), typeof(ccBatchQueue), new UIPropertyMetadata(new Thickness(0)));
        public static readonly DependencyProperty BottomInsideBrushProperty = DependencyProperty.Register("BottomInsideBrush", typeof(Brush), typeof(ccBatchQueue), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(170, 170, 170))));

        /// <summary>
        /// Six row background brushes. The first defaults to (68,77,86), rows 2 to 4 share
        /// (43,52,61), and rows 5 and 6 change only the red component, to 53 and 63.
        /// </summary>
        public static readonly DependencyProperty BackgroundRowProperty = DependencyProperty.Register("BackgroundRow", typeof(Brush), typeof(ccBatchQueue), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(68, 77, 86))));
        public static readonly DependencyProperty BackgroundRow2Property = DependencyProperty.Register("BackgroundRow2", typeof(Brush), typeof(ccBatchQueue), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(43, 52, 61))));
        public static readonly DependencyProperty BackgroundRow3Property = DependencyProperty.Register("BackgroundRow3", typeof(Brush), typeof(ccBatchQueue), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(43, 52, 61))));
        public static readonly DependencyProperty BackgroundRow4Property = DependencyProperty.Register("BackgroundRow4", typeof(Brush), typeof(ccBatchQueue), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(43, 52, 61))));
        public static readonly DependencyProperty BackgroundRow5Property = DependencyProperty.Register("BackgroundRow5", typeof(Brush), typeof(ccBatchQueue), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(53, 52, 61))));
        public static readonly DependencyProperty BackgroundRow6Property = DependencyProperty.Register("BackgroundRow6", typeof(Brush), typeof(ccBatchQueue), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(63, 52, 61))));

        /// <summary>
        /// Six row foreground brushes. ForegroundRow4 also serves as the non-alarm brush for
        /// BatchAlarm and ForegroundRow2 for ScaleAlarm, so their values at the moment a flag is
        /// cleared decide the colour shown.
        /// </summary>
        public static readonly DependencyProperty ForegroundRowProperty = DependencyProperty.Register("ForegroundRow", typeof(Brush), typeof(ccBatchQueue), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(18, 250, 177))));
        public static readonly DependencyProperty ForegroundRow2Property = DependencyProperty.Register("ForegroundRow2", typeof(Brush), typeof(ccBatchQueue), new UIPropertyMetadata(new SolidColorBrush(Colors.Black)));
        public static readonly DependencyProperty ForegroundRow3Property = DependencyProperty.Register("ForegroundRow3", typeof(Brush), typeof(ccBatchQueue), new UIPropertyMetadata(new SolidColorBrush(Colors.White)));
        public static readonly DependencyProperty ForegroundRow4Property = DependencyProperty.Register("ForegroundRow4", typeof(Brush), typeof(ccBatchQueue), new UIPropertyMetadata(new SolidColorBrush(Colors.White)));
        public static readonly DependencyProperty ForegroundRow5Property = DependencyProperty.Register("ForegroundRow5", typeof(Brush), typeof(ccBatchQueue), new UIPropertyMetadata(new SolidColorBrush(Colors.White)));
        public static readonly DependencyProperty ForegroundRow6Property = DependencyProperty.Register("ForegroundRow6", typeof(Brush), typeof(ccBatchQueue), new UIPropertyMetadata(new SolidColorBrush(Colors.White)));

        /// <summary>
        /// Display values are held as plain strings with no parsing or formatting here, so the
        /// control shows whatever text it is given. Each starts as an empty string rather than
        /// null.
        /// </summary>
        public static readonly DependencyProperty SettingValueProperty = DependencyProperty.Register("SettingValue", typeof(string), typeof(ccBatchQueue), new UIPropertyMetadata(""));
        public static readonly DependencyProperty ScaleRealValueProperty = DependencyProperty.Register("ScaleRealValue", typeof(string), typeof(ccBatchQueue), new UIPropertyMetadata(""));
        public static readonly DependencyProperty WorkOrderNoProperty = DependencyProperty.Register("WorkOrderNo", typeof(string), typeof(ccBatchQueue), new UIPropertyMetadata(""));
        public static readonly DependencyProperty BatchProperty = DependencyProperty.Register("Batch", typeof(string), typeof(ccBatchQueue), new UIPropertyMetadata(""));
        public static readonly DependencyProperty SetTotalValueProperty = DependencyProperty.Register("SetTotalValue", typeof(string), typeof(ccBatchQueue), new UIPropertyMetadata(""));
        public static readonly DependencyProperty ActualTotalValueProperty = DependencyProperty.Register("ActualTotalValue", typeof(string), typeof(ccBatchQueue), new UIPropertyMetadata(""));

        /// <summary>
        /// Each CLR property from here on only wraps GetValue and SetValue. Bindings, styles and
        /// animations set the dependency property directly without calling the wrapper, so logic
        /// added to one of these setters would not run for them.
        /// </summary>
        public CornerRadius TopOutsideCornerRadius
        {
            get { return (CornerRadius)GetValue(TopOutsideCornerRadiusProperty); }
            set { SetValue(TopOutsideCornerRadiusProperty, value); }
        }

        public Thickness TopOutsideThickness
        {
            get { return (Thickness)GetValue(TopOutsideThicknessProperty); }
            set { SetValue(TopOutsideThicknessProperty, value); }
        }

        public Brush TopOutsideBrush
        {
            get { return (Brush)GetValue(TopOutsideBrushProperty); }
            set { SetValue(TopOutsideBrushProperty, value); }
        }

        public CornerRadius TopInsideCornerRadius
        {
            get { return (CornerRadius)GetValue(TopInsideCornerRadiusProperty); }
            set { SetValue(TopInsideCornerRadiusProperty, value); }
        }

        public Thickness TopInsideThickness
        {
            get { return (Thickness)GetValue(TopInsideThicknessProperty); }
            set { SetValue(TopInsideThicknessProperty, value); }
        }

        public Brush TopInsideBrush
        {
            get { return (Brush)GetValue(TopInsideBrushProperty); }
            set { SetValue(TopInsideBrushProperty, value); }
        }

        public CornerRadius BottomOutsideCornerRadius
        {
            get { return (CornerRadius)GetValue(BottomOutsideCornerRadiusProperty); }
            set { SetValue(BottomOutsideCornerRadiusProperty, value); }
        }

        public Thickness BottomOutsideThickness
        {
            get { return (Thickness)GetValue(BottomOutsideThicknessProperty); }
            set { SetValue(BottomOutsideThicknessProperty, value); }
        }

        public Brush BottomOutsideBrush
        {
            get { return (Brush)GetValue(BottomOutsideBrushProperty); }
            set { SetValue(BottomOutsideBrushProperty, value); }
        }

        public CornerRadius BottomInsideCornerRadius
        {
            get { return (CornerRadius)GetValue(BottomInsideCornerRadiusProperty); }
            set { SetValue(BottomInsideCornerRadiusProperty, value); }
        }

        public Thickness BottomInsideThickness
        {
            get { return (Thickness)GetValue(BottomInsideThicknessProperty); }
            set { SetValue(BottomInsideThicknessProperty, value); }
        }

        public Brush BottomInsideBrush
        {
            get { return (Brush)GetValue(BottomInsideBrushProperty); }
            set { SetValue(BottomInsideBrushProperty, value); }
        }

        /// <summary>
        /// Row brushes have no logic in this class; only ForegroundRow2 and ForegroundRow4 are read
        /// elsewhere in it.
        /// </summary>
        public Brush BackgroundRow
        {
            get { return (Brush)GetValue(BackgroundRowProperty); }
            set { SetValue(BackgroundRowProperty, value); }
        }

        public Brush BackgroundRow2
        {
            get { return (Brush)GetValue(BackgroundRow2Property); }
            set { SetValue(BackgroundRow2Property, value); }
        }

        public Brush BackgroundRow3
        {
            get { return (Brush)GetValue(BackgroundRow3Property); }
            set { SetValue(BackgroundRow3Property, value); }
        }

        public Brush BackgroundRow4
        {
            get { return (Brush)GetValue(BackgroundRow4Property); }
            set { SetValue(BackgroundRow4Property, value); }
        }

        public Brush BackgroundRow5
        {
            get { return (Brush)GetValue(BackgroundRow5Property); }
            set { SetValue(BackgroundRow5Property, value); }
        }

        public Brush BackgroundRow6
        {
            get { return (Brush)GetValue(BackgroundRow6Property); }
            set { SetValue(BackgroundRow6Property, value); }
        }

        public Brush ForegroundRow
        {
            get { return (Brush)GetValue(ForegroundRowProperty); }
            set { SetValue(ForegroundRowProperty, value); }
        }

        public Brush ForegroundRow2
        {
            get { return (Brush)GetValue(ForegroundRow2Property); }
            set { SetValue(ForegroundRow2Property, value); }
        }

        public Brush ForegroundRow3
        {
            get { return (Brush)GetValue(ForegroundRow3Property); }
            set { SetValue(ForegroundRow3Property, value); }
        }

        public Brush ForegroundRow4
        {
            get { return (Brush)GetValue(ForegroundRow4Property); }
            set { SetValue(ForegroundRow4Property, value); }
        }

        public Brush ForegroundRow5
        {
            get { return (Brush)GetValue(ForegroundRow5Property); }
            set { SetValue(ForegroundRow5Property, value); }
        }

        public Brush ForegroundRow6
        {
            get { return (Brush)GetValue(ForegroundRow6Property); }
            set { SetValue(ForegroundRow6Property, value); }
        }

        /// <summary>
        /// Setting null stores null; the empty-string default applies only until a value is set.
        /// </summary>
        public string SettingValue
        {
            get { return (string)GetValue(SettingValueProperty); }
            set { SetValue(SettingValueProperty, value); }
        }

        public string ScaleRealValue
        {
            get { return (string)GetValue(ScaleRealValueProperty); }
            set { SetValue(ScaleRealValueProperty, value); }
        }

        public string WorkOrderNo
        {
            get { return (string)GetValue(WorkOrderNoProperty); }
            set { SetValue(WorkOrderNoProperty, value); }
        }

        public string Batch
        {
            get { return (string)GetValue(BatchProperty); }
            set { SetValue(BatchProperty, value); }
        }

        public string SetTotalValue
        {
            get { return (string)GetValue(SetTotalValueProperty); }
            set { SetValue(SetTotalValueProperty, value); }
        }

        public string ActualTotalValue
        {
            get { return (string)GetValue(ActualTotalValueProperty); }
            set { SetValue(ActualTotalValueProperty, value); }
        }
        /// <summary>
        /// The brush defaults to white, the same as ForegroundRow4's default. With default brushes,
        /// the colour shown is the same before and after the first BatchAlarm = false.
        /// </summary>
        public static readonly DependencyProperty BatchAlarmBrushProperty = DependencyProperty.Register("BatchAlarmBrush", typeof(Brush), typeof(ccBatchQueue), new UIPropertyMetadata(new SolidColorBrush(Colors.White)));
        /// <summary>
        /// Registered with a lowercase name and a public field while its CLR wrapper is private. A
        /// style can reach it by that name, but outside code can only change it through the
        /// BatchAlarm flag or the field itself.
        /// </summary>
        public static readonly DependencyProperty showBatchAlarmProperty = DependencyProperty.Register("showBatchAlarm", typeof(Visibility), typeof(ccBatchQueue), new UIPropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Write-only flag. For example, true gives Visible and the shared red brush, and false
        /// gives Collapsed and whatever ForegroundRow4 holds at that moment. A later change to
        /// ForegroundRow4 reaches BatchAlarmBrush only when BatchAlarm is set again.
        /// </summary>
        public bool BatchAlarm
        {
            set
            {
                showBatchAlarm = (value == true) ? Visibility.Visible : Visibility.Collapsed;
                BatchAlarmBrush = (value == true) ? NGCurrentForeground : ForegroundRow4;
                // Raised on every set, even when the same value is set twice. With no getter, a
                // listener learns that the flag was set but cannot read it back through this
                // property.
                OnPropertyChanged("BatchAlarm");
            }
        }
        public Brush BatchAlarmBrush
        {
            get { return (Brush)GetValue(BatchAlarmBrushProperty); }
            set { SetValue(BatchAlarmBrushProperty, value); }
        }
        /// <summary>
        /// Private wrapper over the public showBatchAlarmProperty; it starts Collapsed and changes
        /// only through BatchAlarm.
        /// </summary>
        private Visibility showBatchAlarm
        {
            get { return (Visibility)GetValue(showBatchAlarmProperty); }
            set { SetValue(showBatchAlarmProperty, value); }
        }

        /// <summary>
        /// ScaleAlarmBrush starts white while ForegroundRow2 defaults to black. With default
        /// brushes, the text therefore turns from white to black the first time ScaleAlarm is set
        /// to false.
        /// </summary>
        public static readonly DependencyProperty ScaleAlarmBrushProperty = DependencyProperty.Register("ScaleAlarmBrush", typeof(Brush), typeof(ccBatchQueue), new UIPropertyMetadata(new SolidColorBrush(Colors.White)));
        public static readonly DependencyProperty showScaleAlarmProperty = DependencyProperty.Register("showScaleAlarm", typeof(Visibility), typeof(ccBatchQueue), new UIPropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Same mapping as BatchAlarm, but the non-alarm brush is ForegroundRow2, read at the
        /// moment of the set. True gives Visible and red; false gives Collapsed and that brush.
        /// </summary>
        public bool ScaleAlarm
        {
            set
            {
                showScaleAlarm = value == true ? Visibility.Visible : Visibility.Collapsed;
                ScaleAlarmBrush = value == true ? NGCurrentForeground : ForegroundRow2;
                // Raised on every set, and, as with BatchAlarm, there is no getter to read the
                // flag back.
                OnPropertyChanged("ScaleAlarm");
            }
        }
        public Brush ScaleAlarmBrush
        {
            get { return (Brush)GetValue(ScaleAlarmBrushProperty); }
            set { SetValue(ScaleAlarmBrushProperty, value); }
        }
        /// <summary>
        /// Private wrapper; the visibility starts Collapsed and changes only through ScaleAlarm.
        /// </summary>
        private Visibility showScaleAlarm
        {
            get { return (Visibility)GetValue(showScaleAlarmProperty); }
            set { SetValue(showScaleAlarmProperty, value); }
        }

        #endregion
    }
}
