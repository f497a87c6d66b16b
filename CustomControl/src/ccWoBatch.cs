/*
 * Defines a templated WPF control that holds, as dependency properties, the settings and data for
 * a six-row table. These cover the corner radius, thickness and brush of an outer and an inner
 * frame, and each row's line width, background and content width. They also hold the text, alarm
 * flags and brushes for three work order and batch slots. The class draws nothing and has no logic
 * of its own: each CLR property only forwards to GetValue or SetValue. The static constructor
 * makes WPF look up a default style by this type, and that style must supply the template.
 */
namespace CustomControl {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    #region Custom control
    /// <summary>
    /// Derives from Control rather than UserControl, so it has no content of its own; all visuals
    /// come from the template in its default style, which can read these values through
    /// TemplateBinding or RelativeSource bindings.
    /// </summary>
    public class ccWoBatch : Control {
        //外邊框的半徑
        public static readonly DependencyProperty OutsideCornerRadiusProperty = DependencyProperty.Register("OutsideCornerRadius", typeof(CornerRadius), typeof(ccWoBatch), new UIPropertyMetadata(new CornerRadius(0)));
        //外邊框的厚度
        public static readonly DependencyProperty OutsideThicknessProperty = DependencyProperty.Register("OutsideThickness", typeof(Thickness), typeof(ccWoBatch), new UIPropertyMetadata(new Thickness(0)));
        //外邊框的顏色
        public static readonly DependencyProperty OutsideBrushProperty = DependencyProperty.Register("OutsideBrush", typeof(Brush), typeof(ccWoBatch), new UIPropertyMetadata(new SolidColorBrush(Colors.Black)));

        //內邊框的半徑
        public static readonly DependencyProperty InsideCornerRadiusProperty = DependencyProperty.Register("InsideCornerRadius", typeof(CornerRadius), typeof(ccWoBatch), new UIPropertyMetadata(new CornerRadius(0)));
        //內邊框的厚度
        public static readonly DependencyProperty InsideThicknessProperty = DependencyProperty.Register("InsideThickness", typeof(Thickness), typeof(ccWoBatch), new UIPropertyMetadata(new Thickness(0)));
        //內邊框的顏色
        public static readonly DependencyProperty InsideBrushProperty = DependencyProperty.Register("InsideBrush", typeof(Brush), typeof(ccWoBatch), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(170, 170, 170))));

        //6列表格線寬
        public static readonly DependencyProperty RowLineWidthProperty = DependencyProperty.Register("RowLineWidth", typeof(double), typeof(ccWoBatch), new UIPropertyMetadata(Convert.ToDouble(1)));
        public static readonly DependencyProperty RowLineWidth2Property = DependencyProperty.Register("RowLineWidth2", typeof(double), typeof(ccWoBatch), new UIPropertyMetadata(Convert.ToDouble(1)));
        public static readonly DependencyProperty RowLineWidth3Property = DependencyProperty.Register("RowLineWidth3", typeof(double), typeof(ccWoBatch), new UIPropertyMetadata(Convert.ToDouble(1)));
        public static readonly DependencyProperty RowLineWidth4Property = DependencyProperty.Register("RowLineWidth4", typeof(double), typeof(ccWoBatch), new UIPropertyMetadata(Convert.ToDouble(1)));
        public static readonly DependencyProperty RowLineWidth5Property = DependencyProperty.Register("RowLineWidth5", typeof(double), typeof(ccWoBatch), new UIPropertyMetadata(Convert.ToDouble(1)));
        /// <summary>
        /// RowLineWidth6 is the last of the six; rows are not held in a collection, so another row
        /// needs its own field and wrapper.
        /// </summary>
        public static readonly DependencyProperty RowLineWidth6Property = DependencyProperty.Register("RowLineWidth6", typeof(double), typeof(ccWoBatch), new UIPropertyMetadata(Convert.ToDouble(1)));

        //6列背景顏色
        public static readonly DependencyProperty BackgroundRowProperty = DependencyProperty.Register("BackgroundRow", typeof(Brush), typeof(ccWoBatch), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(68, 77, 86))));
        /// <summary>
        /// Rows 2 to 6 share one default color, while row 1 above starts lighter (68,77,86 against
        /// 43,52,61).
        /// </summary>
        public static readonly DependencyProperty BackgroundRow2Property = DependencyProperty.Register("BackgroundRow2", typeof(Brush), typeof(ccWoBatch), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(43, 52, 61))));
        public static readonly DependencyProperty BackgroundRow3Property = DependencyProperty.Register("BackgroundRow3", typeof(Brush), typeof(ccWoBatch), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(43, 52, 61))));
        public static readonly DependencyProperty BackgroundRow4Property = DependencyProperty.Register("BackgroundRow4", typeof(Brush), typeof(ccWoBatch), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(43, 52, 61))));
        public static readonly DependencyProperty BackgroundRow5Property = DependencyProperty.Register("BackgroundRow5", typeof(Brush), typeof(ccWoBatch), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(43, 52, 61))));
        public static readonly DependencyProperty BackgroundRow6Property = DependencyProperty.Register("BackgroundRow6", typeof(Brush), typeof(ccWoBatch), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(43, 52, 61))));

        //第1列標題英文字放大
        public static readonly DependencyProperty TitleScaleProperty = DependencyProperty.Register("TitleScale", typeof(bool), typeof(ccWoBatch), new UIPropertyMetadata(false));

        //6列列內框寬
        public static readonly DependencyProperty RowContentWidthProperty = DependencyProperty.Register("RowContentWidth", typeof(double), typeof(ccWoBatch), new UIPropertyMetadata(Convert.ToDouble(1)));
        /// <summary>
        /// Content widths for rows 2 to 6, with RowContentWidth above as row 1. All default to 1.0
        /// and, like the line widths, have no coercion, so any double set here reaches bindings
        /// unchanged.
        /// </summary>
        public static readonly DependencyProperty RowContentWidth2Property = DependencyProperty.Register("RowContentWidth2", typeof(double), typeof(ccWoBatch), new UIPropertyMetadata(Convert.ToDouble(1)));
        public static readonly DependencyProperty RowContentWidth3Property = DependencyProperty.Register("RowContentWidth3", typeof(double), typeof(ccWoBatch), new UIPropertyMetadata(Convert.ToDouble(1)));
        public static readonly DependencyProperty RowContentWidth4Property = DependencyProperty.Register("RowContentWidth4", typeof(double), typeof(ccWoBatch), new UIPropertyMetadata(Convert.ToDouble(1)));
        public static readonly DependencyProperty RowContentWidth5Property = DependencyProperty.Register("RowContentWidth5", typeof(double), typeof(ccWoBatch), new UIPropertyMetadata(Convert.ToDouble(1)));
        public static readonly DependencyProperty RowContentWidth6Property = DependencyProperty.Register("RowContentWidth6", typeof(double), typeof(ccWoBatch), new UIPropertyMetadata(Convert.ToDouble(1)));

        //QC標準列內是否有值
        public static readonly DependencyProperty ScaleImageVisibilityProperty = DependencyProperty.Register("ScaleImageVisibility", typeof(bool), typeof(ccWoBatch), new UIPropertyMetadata(false));
        /// <summary>
        /// EmptyScale, like ScaleImageVisibility above, is a plain flag defaulting to false; this
        /// class never derives either flag from SettingValue or ScaleRealValue, so they change only
        /// when set directly.
        /// </summary>
        public static readonly DependencyProperty EmptyScaleProperty = DependencyProperty.Register("EmptyScale", typeof(bool), typeof(ccWoBatch), new UIPropertyMetadata(false));
        /// <summary>
        /// The string properties here default to the empty string rather than null, but the setter
        /// accepts null and the getter then returns null, so readers cannot assume a non-null
        /// value.
        /// </summary>
        public static readonly DependencyProperty SettingValueProperty = DependencyProperty.Register("SettingValue", typeof(string), typeof(ccWoBatch), new UIPropertyMetadata(""));

        //實際量測責任值
        public static readonly DependencyProperty ScaleRealValueProperty = DependencyProperty.Register("ScaleRealValue", typeof(string), typeof(ccWoBatch), new UIPropertyMetadata(""));//實際量測責任值

        //工單號碼
        public static readonly DependencyProperty WorkOrderNoProperty = DependencyProperty.Register("WorkOrderNo", typeof(string), typeof(ccWoBatch), new UIPropertyMetadata(""));//工單號碼
        /// <summary>
        /// WorkOrderNo, WorkOrderNo2 and WorkOrderNo3 are three independent slots. Only the shared
        /// suffix links a slot to the Batch, SetTotalValue, ActualTotalValue and alarm properties
        /// with the same number, and this class enforces no relation between them.
        /// </summary>
        public static readonly DependencyProperty WorkOrderNo2Property = DependencyProperty.Register("WorkOrderNo2", typeof(string), typeof(ccWoBatch), new UIPropertyMetadata(""));//工單號碼
        public static readonly DependencyProperty WorkOrderNo3Property = DependencyProperty.Register("WorkOrderNo3", typeof(string), typeof(ccWoBatch), new UIPropertyMetadata(""));//工單號碼

        //標準值色系
        public static readonly DependencyProperty ScaleDefaultBrushProperty = DependencyProperty.Register("ScaleDefaultBrush", typeof(Brush), typeof(ccWoBatch), new UIPropertyMetadata(new SolidColorBrush(Colors.Black)));
        /// <summary>
        /// The default and alarm brushes are stored next to the ScaleAlarm flags, but the class
        /// itself never reads a flag to choose between the two brushes.
        /// </summary>
        public static readonly DependencyProperty ScaleAlarmBrushProperty = DependencyProperty.Register("ScaleAlarmBrush", typeof(Brush), typeof(ccWoBatch), new UIPropertyMetadata(new SolidColorBrush(Colors.Red)));
        /// <summary>
        /// ScaleAlarm to ScaleAlarm3 are separate bool slots, all false by default.
        /// </summary>
        public static readonly DependencyProperty ScaleAlarmProperty = DependencyProperty.Register("ScaleAlarm", typeof(bool), typeof(ccWoBatch), new UIPropertyMetadata(false));
        public static readonly DependencyProperty ScaleAlarm2Property = DependencyProperty.Register("ScaleAlarm2", typeof(bool), typeof(ccWoBatch), new UIPropertyMetadata(false));
        public static readonly DependencyProperty ScaleAlarm3Property = DependencyProperty.Register("ScaleAlarm3", typeof(bool), typeof(ccWoBatch), new UIPropertyMetadata(false));
        //批號色系
        public static readonly DependencyProperty BatchDefaultBrushProperty = DependencyProperty.Register("BatchDefaultBrush", typeof(Brush), typeof(ccWoBatch), new UIPropertyMetadata(new SolidColorBrush(Colors.White)));
        /// <summary>
        /// The batch brushes default to white and red; like the scale brushes, they are only stored
        /// here and are not applied by this class.
        /// </summary>
        public static readonly DependencyProperty BatchAlarmBrushProperty = DependencyProperty.Register("BatchAlarmBrush", typeof(Brush), typeof(ccWoBatch), new UIPropertyMetadata(new SolidColorBrush(Colors.Red)));
        public static readonly DependencyProperty BatchAlarmProperty = DependencyProperty.Register("BatchAlarm", typeof(bool), typeof(ccWoBatch), new UIPropertyMetadata(false));
        public static readonly DependencyProperty BatchAlarm2Property = DependencyProperty.Register("BatchAlarm2", typeof(bool), typeof(ccWoBatch), new UIPropertyMetadata(false));
        public static readonly DependencyProperty BatchAlarm3Property = DependencyProperty.Register("BatchAlarm3", typeof(bool), typeof(ccWoBatch), new UIPropertyMetadata(false));

        //批號
        public static readonly DependencyProperty BatchProperty = DependencyProperty.Register("Batch", typeof(string), typeof(ccWoBatch), new UIPropertyMetadata(""));//批號
        /// <summary>
        /// Batch2 and Batch3 continue the series begun by Batch; setting one slot leaves the others
        /// untouched.
        /// </summary>
        public static readonly DependencyProperty Batch2Property = DependencyProperty.Register("Batch2", typeof(string), typeof(ccWoBatch), new UIPropertyMetadata(""));//批號
        public static readonly DependencyProperty Batch3Property = DependencyProperty.Register("Batch3", typeof(string), typeof(ccWoBatch), new UIPropertyMetadata(""));//批號

        //總設置量
        public static readonly DependencyProperty SetTotalValueProperty = DependencyProperty.Register("SetTotalValue", typeof(string), typeof(ccWoBatch), new UIPropertyMetadata(""));//總設置量
        /// <summary>
        /// Both set and actual totals are held as strings, so no numeric parsing, formatting or
        /// comparison between them happens here, and any text, including non-numeric text, is
        /// accepted.
        /// </summary>
        public static readonly DependencyProperty SetTotalValue2Property = DependencyProperty.Register("SetTotalValue2", typeof(string), typeof(ccWoBatch), new UIPropertyMetadata(""));//總設置量
        public static readonly DependencyProperty SetTotalValue3Property = DependencyProperty.Register("SetTotalValue3", typeof(string), typeof(ccWoBatch), new UIPropertyMetadata(""));//總設置量

        //總實際量
        public static readonly DependencyProperty ActualTotalValueProperty = DependencyProperty.Register("ActualTotalValue", typeof(string), typeof(ccWoBatch), new UIPropertyMetadata(""));//總實際量
        public static readonly DependencyProperty ActualTotalValue2Property = DependencyProperty.Register("ActualTotalValue2", typeof(string), typeof(ccWoBatch), new UIPropertyMetadata(""));//總實際量
        /// <summary>
        /// ActualTotalValue3 closes the three-slot series; none of the per-slot properties has a
        /// fourth slot.
        /// </summary>
        public static readonly DependencyProperty ActualTotalValue3Property = DependencyProperty.Register("ActualTotalValue3", typeof(string), typeof(ccWoBatch), new UIPropertyMetadata(""));//總實際量

        //隱藏或展開控制
        public static readonly DependencyProperty ControlLevelShowProperty = DependencyProperty.Register("ControlLevelShow", typeof(bool), typeof(ccWoBatch), new UIPropertyMetadata(true));

        //View ViewContentWidth
        public static readonly DependencyProperty ViewContentWidthProperty = DependencyProperty.Register("ViewContentWidth", typeof(double), typeof(ccWoBatch), new UIPropertyMetadata(Convert.ToDouble(60)));

        /// <summary>
        /// Every CLR wrapper below only forwards to SetValue or GetValue. XAML, bindings, styles
        /// and animations reach dependency properties through the property system without calling
        /// these accessors, so logic added inside a wrapper would be skipped; it belongs in a
        /// property-changed callback in the metadata instead.
        /// </summary>
        public CornerRadius OutsideCornerRadius {
            set {
                // SetValue stores a local value. Once set from code, it overrides any style setter
                // for this property on this instance until ClearValue is called.
                SetValue(OutsideCornerRadiusProperty, value);
            }
            get {
                // GetValue returns the effective value after precedence: a local value beats a
                // style setter, which beats the metadata default.
                return ((CornerRadius)this.GetValue(OutsideCornerRadiusProperty));
            }
        }

        /// <summary>
        /// Thickness is a struct, so the getter returns a copy; changing one side of the result has
        /// no effect until the whole value is set back.
        /// </summary>
        public Thickness OutsideThickness {
            set {
                SetValue(OutsideThicknessProperty, value);
            }
            get {
                return ((Thickness)this.GetValue(OutsideThicknessProperty));
            }
        }

        public Brush OutsideBrush {
            set {
                SetValue(OutsideBrushProperty, value);
            }
            get {
                return ((Brush)this.GetValue(OutsideBrushProperty));
            }
        }

        public CornerRadius InsideCornerRadius {
            set {
                SetValue(InsideCornerRadiusProperty, value);
            }
            get {
                return ((CornerRadius)this.GetValue(InsideCornerRadiusProperty));
            }
        }

        public Thickness InsideThickness {
            set {
                SetValue(InsideThicknessProperty, value);
            }
            get {
                return ((Thickness)this.GetValue(InsideThicknessProperty));
            }
        }

        public Brush InsideBrush {
            set {
                SetValue(InsideBrushProperty, value);
            }
            get {
                return ((Brush)this.GetValue(InsideBrushProperty));
            }
        }

        /// <summary>
        /// The unboxing cast never meets null: the property is registered as double with a double
        /// default, and SetValue rejects values of another type, so GetValue yields a boxed double.
        /// </summary>
        public double RowLineWidth {
            set {
                SetValue(RowLineWidthProperty, value);
            }
            get {
                return ((double)this.GetValue(RowLineWidthProperty));
            }
        }

        public double RowLineWidth2 {
            set {
                SetValue(RowLineWidth2Property, value);
            }
            get {
                return ((double)this.GetValue(RowLineWidth2Property));
            }
        }

        public double RowLineWidth3 {
            set {
                SetValue(RowLineWidth3Property, value);
            }
            get {
                return ((double)this.GetValue(RowLineWidth3Property));
            }
        }

        public double RowLineWidth4 {
            set {
                SetValue(RowLineWidth4Property, value);
            }
            get {
                return ((double)this.GetValue(RowLineWidth4Property));
            }
        }

        public double RowLineWidth5 {
            set {
                SetValue(RowLineWidth5Property, value);
            }
            get {
                return ((double)this.GetValue(RowLineWidth5Property));
            }
        }

        public double RowLineWidth6 {
            set {
                SetValue(RowLineWidth6Property, value);
            }
            get {
                return ((double)this.GetValue(RowLineWidth6Property));
            }
        }

        public Brush BackgroundRow {
            set {
                SetValue(BackgroundRowProperty, value);
            }
            get {
                return ((Brush)this.GetValue(BackgroundRowProperty));
            }
        }

        public Brush BackgroundRow2 {
            set {
                SetValue(BackgroundRow2Property, value);
            }
            get {
                return ((Brush)this.GetValue(BackgroundRow2Property));
            }
        }

        public Brush BackgroundRow3 {
            set {
                SetValue(BackgroundRow3Property, value);
            }
            get {
                return ((Brush)this.GetValue(BackgroundRow3Property));
            }
        }

        public Brush BackgroundRow4 {
            set {
                SetValue(BackgroundRow4Property, value);
            }
            get {
                return ((Brush)this.GetValue(BackgroundRow4Property));
            }
        }

        public Brush BackgroundRow5 {
            set {
                SetValue(BackgroundRow5Property, value);
            }
            get {
                return ((Brush)this.GetValue(BackgroundRow5Property));
            }
        }

        public Brush BackgroundRow6 {
            set {
                SetValue(BackgroundRow6Property, value);
            }
            get {
                return ((Brush)this.GetValue(BackgroundRow6Property));
            }
        }

        /// <summary>
        /// TitleScale is a bool switch, false by default. UIPropertyMetadata carries no
        /// AffectsMeasure or AffectsRender flags, so changing this or any other property here does
        /// not by itself invalidate the control's layout or rendering.
        /// </summary>
        public bool TitleScale {
            set {
                SetValue(TitleScaleProperty, value);
            }
            get {
                return ((bool)this.GetValue(TitleScaleProperty));
            }
        }

        public double RowContentWidth {
            set {
                SetValue(RowContentWidthProperty, value);
            }
            get {
                return ((double)this.GetValue(RowContentWidthProperty));
            }
        }

        public double RowContentWidth2 {
            set {
                SetValue(RowContentWidth2Property, value);
            }
            get {
                return ((double)this.GetValue(RowContentWidth2Property));
            }
        }

        public double RowContentWidth3 {
            set {
                SetValue(RowContentWidth3Property, value);
            }
            get {
                return ((double)this.GetValue(RowContentWidth3Property));
            }
        }

        public double RowContentWidth4 {
            set {
                SetValue(RowContentWidth4Property, value);
            }
            get {
                return ((double)this.GetValue(RowContentWidth4Property));
            }
        }

        public double RowContentWidth5 {
            set {
                SetValue(RowContentWidth5Property, value);
            }
            get {
                return ((double)this.GetValue(RowContentWidth5Property));
            }
        }

        public double RowContentWidth6 {
            set {
                SetValue(RowContentWidth6Property, value);
            }
            get {
                return ((double)this.GetValue(RowContentWidth6Property));
            }
        }

        /// <summary>
        /// ScaleImageVisibility is a bool, not a Visibility value, so binding it to an element's
        /// Visibility needs a converter such as BooleanToVisibilityConverter.
        /// </summary>
        public bool ScaleImageVisibility {
            set {
                SetValue(ScaleImageVisibilityProperty, value);
            }
            get {
                return ((bool)this.GetValue(ScaleImageVisibilityProperty));
            }
        }

        public bool EmptyScale {
            set {
                SetValue(EmptyScaleProperty, value);
            }
            get {
                return ((bool)this.GetValue(EmptyScaleProperty));
            }
        }

        /// <summary>
        /// SettingValue and ScaleRealValue are separate strings, and this class never compares
        /// them.
        /// </summary>
        public string SettingValue {
            set {
                SetValue(SettingValueProperty, value);
            }
            get {
                return ((string)this.GetValue(SettingValueProperty));
            }
        }

        public string ScaleRealValue {
            set {
                SetValue(ScaleRealValueProperty, value);
            }
            get {
                return ((string)this.GetValue(ScaleRealValueProperty));
            }
        }

        public string WorkOrderNo {
            set {
                SetValue(WorkOrderNoProperty, value);
            }
            get {
                return ((string)this.GetValue(WorkOrderNoProperty));
            }
        }

        public string WorkOrderNo2 {
            set {
                SetValue(WorkOrderNo2Property, value);
            }
            get {
                return ((string)this.GetValue(WorkOrderNo2Property));
            }
        }

        public string WorkOrderNo3 {
            set {
                SetValue(WorkOrderNo3Property, value);
            }
            get {
                return ((string)this.GetValue(WorkOrderNo3Property));
            }
        }

        public Brush ScaleDefaultBrush {
            set {
                SetValue(ScaleDefaultBrushProperty, value);
            }
            get {
                return ((Brush)this.GetValue(ScaleDefaultBrushProperty));
            }
        }

        public Brush ScaleAlarmBrush {
            set {
                SetValue(ScaleAlarmBrushProperty, value);
            }
            get {
                return ((Brush)this.GetValue(ScaleAlarmBrushProperty));
            }
        }

        public bool ScaleAlarm {
            set {
                SetValue(ScaleAlarmProperty, value);
            }
            get {
                return ((bool)this.GetValue(ScaleAlarmProperty));
            }
        }

        public bool ScaleAlarm2 {
            set {
                SetValue(ScaleAlarm2Property, value);
            }
            get {
                return ((bool)this.GetValue(ScaleAlarm2Property));
            }
        }

        public bool ScaleAlarm3 {
            set {
                SetValue(ScaleAlarm3Property, value);
            }
            get {
                return ((bool)this.GetValue(ScaleAlarm3Property));
            }
        }

        public Brush BatchDefaultBrush {
            set {
                SetValue(BatchDefaultBrushProperty, value);
            }
            get {
                return ((Brush)this.GetValue(BatchDefaultBrushProperty));
            }
        }

        public Brush BatchAlarmBrush {
            set {
                SetValue(BatchAlarmBrushProperty, value);
            }
            get {
                return ((Brush)this.GetValue(BatchAlarmBrushProperty));
            }
        }

        public bool BatchAlarm {
            set {
                SetValue(BatchAlarmProperty, value);
            }
            get {
                return ((bool)this.GetValue(BatchAlarmProperty));
            }
        }

        public bool BatchAlarm2 {
            set {
                SetValue(BatchAlarm2Property, value);
            }
            get {
                return ((bool)this.GetValue(BatchAlarm2Property));
            }
        }

        public bool BatchAlarm3 {
            set {
                SetValue(BatchAlarm3Property, value);
            }
            get {
                return ((bool)this.GetValue(BatchAlarm3Property));
            }
        }

        public string Batch {
            set {
                SetValue(BatchProperty, value);
            }
            get {
                return ((string)this.GetValue(BatchProperty));
            }
        }

        public string Batch2 {
            set {
                SetValue(Batch2Property, value);
            }
            get {
                return ((string)this.GetValue(Batch2Property));
            }
        }

        public string Batch3 {
            set {
                SetValue(Batch3Property, value);
            }
            get {
                return ((string)this.GetValue(Batch3Property));
            }
        }

        public string SetTotalValue {
            set {
                SetValue(SetTotalValueProperty, value);
            }
            get {
                return ((string)this.GetValue(SetTotalValueProperty));
            }
        }

        public string SetTotalValue2 {
            set {
                SetValue(SetTotalValue2Property, value);
            }
            get {
                return ((string)this.GetValue(SetTotalValue2Property));
            }
        }

        public string SetTotalValue3 {
            set {
                SetValue(SetTotalValue3Property, value);
            }
            get {
                return ((string)this.GetValue(SetTotalValue3Property));
            }
        }

        public string ActualTotalValue {
            set {
                SetValue(ActualTotalValueProperty, value);
            }
            get {
                return ((string)this.GetValue(ActualTotalValueProperty));
            }
        }

        public string ActualTotalValue2 {
            set {
                SetValue(ActualTotalValue2Property, value);
            }
            get {
                return ((string)this.GetValue(ActualTotalValue2Property));
            }
        }

        public string ActualTotalValue3 {
            set {
                SetValue(ActualTotalValue3Property, value);
            }
            get {
                return ((string)this.GetValue(ActualTotalValue3Property));
            }
        }

        /// <summary>
        /// ControlLevelShow is the only bool here whose default is true, so the part it controls
        /// starts out shown until it is set to false.
        /// </summary>
        public bool ControlLevelShow {
            set {
                SetValue(ControlLevelShowProperty, value);
            }
            get {
                return ((bool)this.GetValue(ControlLevelShowProperty));
            }
        }

        /// <summary>
        /// ViewContentWidth defaults to 60.0, unlike the row line and content widths, which start
        /// at 1.0.
        /// </summary>
        public double ViewContentWidth {
            set {
                SetValue(ViewContentWidthProperty, value);
            }
            get {
                return ((double)this.GetValue(ViewContentWidthProperty));
            }
        }

        /// <summary>
        /// The static constructor runs once per type. OverrideMetadata may be called only once for
        /// a given type, so the call belongs here rather than in an instance constructor.
        /// </summary>
        static ccWoBatch() {
            // Setting DefaultStyleKey to typeof(ccWoBatch) makes WPF look for a theme style keyed
            // by this type instead of by Control. If no such style exists, the control gets no
            // template and renders nothing.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ccWoBatch), new FrameworkPropertyMetadata(typeof(ccWoBatch)));
        }
    }
    #endregion
}
