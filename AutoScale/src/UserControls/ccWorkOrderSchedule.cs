/*
 * Lists work-order rows as an ItemsControl whose containers are ccWorkOrderItem controls, one for
 * each item in Items or ItemsSource. Appearance settings for the outer and inner borders and for
 * the header and content backgrounds are dependency properties that the control's template can
 * use. The Path properties name members of each item. When WPF prepares a row container,
 * PrepareContainerForItemOverride turns each non-empty path into a Binding on the matching row
 * property and hands the row the column DataTemplates. The static constructor points default-style
 * lookup at this type.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace AutoScale.UserControls
{
    /// <summary>
    /// Row data lives in each item, and this control holds only shared settings and the names of
    /// item members. The same instance can therefore show any item type that has those members.
    /// </summary>
    public class ccWorkOrderSchedule : ItemsControl
    {
        //-------------------------------------------------------------------------------
        //-- Border --

        public static readonly DependencyProperty OutsideCornerRadiusProperty = DependencyProperty.Register("OutsideCornerRadius", typeof(CornerRadius),
                                                                                     typeof(ccWorkOrderSchedule), new UIPropertyMetadata(new CornerRadius(0.0))
        );

        /// <summary>
        /// Thickness(0.0) sets all four sides to zero, so the outer border takes no space until a
        /// value is given.
        /// </summary>
        public static readonly DependencyProperty OutsideThicknessProperty = DependencyProperty.Register("OutsideThickness", typeof(Thickness),
                                                                                    typeof(ccWorkOrderSchedule), new UIPropertyMetadata(new Thickness(0.0))
        );

        /// <summary>
        /// A default value in property metadata is one instance shared by every
        /// ccWorkOrderSchedule, so these default brushes are the same objects across all controls.
        /// </summary>
        public static readonly DependencyProperty OutsideBrushProperty = DependencyProperty.Register("OutsideBrush", typeof(Brush),
                                                                                    typeof(ccWorkOrderSchedule), new UIPropertyMetadata(new SolidColorBrush(Colors.Black))
        );

        /// <summary>
        /// The inner settings mirror the outer ones; among the defaults, only the brush differs,
        /// using a fixed grey RGB instead of black.
        /// </summary>
        public static readonly DependencyProperty InsideCornerRadiusProperty = DependencyProperty.Register("InsideCornerRadius", typeof(CornerRadius),
                                                                                    typeof(ccWorkOrderSchedule), new UIPropertyMetadata(new CornerRadius(0.0))
        );

        public static readonly DependencyProperty InsideThicknessProperty = DependencyProperty.Register("InsideThickness", typeof(Thickness),
                                                                                    typeof(ccWorkOrderSchedule), new UIPropertyMetadata(new Thickness(0.0))
        );

        public static readonly DependencyProperty InsideBrushProperty = DependencyProperty.Register("InsideBrush", typeof(Brush),
                                                                            typeof(ccWorkOrderSchedule), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(170, 170, 170)))
        );

        //-------------------------------------------------------------------------------
        //-- Background --

        public static readonly DependencyProperty BackgroundHeaderProperty = DependencyProperty.Register("BackgroundHeader", typeof(Brush),
                                                                                typeof(ccWorkOrderSchedule), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(43, 52, 61)))
        );

        /// <summary>
        /// Header and content backgrounds default to the same RGB value, so the two areas look
        /// alike until one of them is set.
        /// </summary>
        public static readonly DependencyProperty BackgroundContentProperty = DependencyProperty.Register("BackgroundContent", typeof(Brush),
                                                                                typeof(ccWorkOrderSchedule), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(43, 52, 61)))
        );

        //-------------------------------------------------------------------------------
        //-- Data 연결 --

        public static DependencyProperty ItemProperty = DependencyProperty.Register("Item", typeof(object), typeof(ccWorkOrderSchedule));
        #region Public property

        //-------------------------------------------------------------------------------
        //-- XAML에서 입력하는 property --

        /// <summary>
        /// Get or set "Border Corner Radius".
        /// </summary>
        public CornerRadius OutsideCornerRadius
        {
            // Getters read through GetValue, so they return values set by a style, binding or
            // animation, not just values assigned in code.
            get { return (CornerRadius)GetValue(OutsideCornerRadiusProperty); }
            set { SetValue(OutsideCornerRadiusProperty, value); }
        } 

        /// <summary>
        /// Get or set "Border thickness".
        /// </summary>
        public Thickness OutsideThickness
        {
            get { return (Thickness)GetValue(OutsideThicknessProperty); }
            set { SetValue(OutsideThicknessProperty, value); }
        } 

        /// <summary>
        /// Get or set "Border Brush".
        /// </summary>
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
        //------------------------------

        /// <summary>
        /// Get or set "Header 영역 background brush".
        /// </summary>
        public Brush BackgroundHeader
        {
            get { return (Brush)GetValue(BackgroundHeaderProperty); }
            set { SetValue(BackgroundHeaderProperty, value); }
        } 

        /// <summary>
        /// Get or set "Content 영역 background brush".
        /// </summary>
        public Brush BackgroundContent
        {
            get { return (Brush)GetValue(BackgroundContentProperty); }
            set { SetValue(BackgroundContentProperty, value); }
        } 

        //------------------------------

        public object Item
        {
            // Item is a dependency property, so it can take a binding from XAML.
            get { return GetValue(ItemProperty); }
            set { SetValue(ItemProperty, value); }
        } 
        #endregion Public property

        //-------------------------------------------------------------------------------
        //-- Path 입력 --

        #region TimeSchedule path

        public static DependencyProperty SerialNoTitleProperty = DependencyProperty.Register("SerialNoTitle", typeof(string), typeof(ccWorkOrderSchedule));
        /// <summary>
        /// Each Path holds a binding path that is evaluated against a row's item. With SerialNoPath
        /// = "SerialNo", each row's SerialNoProperty is bound to item.SerialNo. Paths are read only
        /// while a container is being prepared, so changing one later affects only rows prepared
        /// after the change.
        /// </summary>
        public static DependencyProperty SerialNoPathProperty = DependencyProperty.Register("SerialNoPath", typeof(string), typeof(ccWorkOrderSchedule));
        /// <summary>
        /// Templates are passed to rows as plain values, not bindings, so a row keeps the template
        /// it received when it was prepared.
        /// </summary>
        public static DependencyProperty SerialNoTemplateProperty = DependencyProperty.Register("SerialNoTemplate", typeof(DataTemplate), typeof(ccWorkOrderSchedule));

        public static DependencyProperty WorkOrderNoTitleProperty = DependencyProperty.Register("WorkOrderNoTitle", typeof(string), typeof(ccWorkOrderSchedule));
        public static DependencyProperty WorkOrderNoPathProperty = DependencyProperty.Register("WorkOrderNoPath", typeof(string), typeof(ccWorkOrderSchedule));
        public static DependencyProperty WorkOrderNoTemplateProperty = DependencyProperty.Register("WorkOrderNoTemplate", typeof(DataTemplate), typeof(ccWorkOrderSchedule));

        public static DependencyProperty FormulaNoPathProperty = DependencyProperty.Register("FormulaNoPath", typeof(string), typeof(ccWorkOrderSchedule));
        public static DependencyProperty FormulaNoTemplateProperty = DependencyProperty.Register("FormulaNoTemplate", typeof(DataTemplate), typeof(ccWorkOrderSchedule));

        public static DependencyProperty BatchTitleProperty = DependencyProperty.Register("BatchTitle", typeof(string), typeof(ccWorkOrderSchedule));
        public static DependencyProperty BatchPathProperty = DependencyProperty.Register("BatchPath", typeof(string), typeof(ccWorkOrderSchedule));
        public static DependencyProperty BatchTemplateProperty = DependencyProperty.Register("BatchTemplate", typeof(DataTemplate), typeof(ccWorkOrderSchedule));


        public string SerialNoTitle
        {
            get { return (string)GetValue(SerialNoTitleProperty); }
            set { SetValue(SerialNoTitleProperty, value); }
        }
        public string SerialNoPath
        {
            get { return (string)GetValue(SerialNoPathProperty); }
            set { SetValue(SerialNoPathProperty, value); }
        }
        public DataTemplate SerialNoTemplate
        {
            get { return (DataTemplate)GetValue(SerialNoTemplateProperty); }
            set { SetValue(SerialNoTemplateProperty, value); }
        }
        public string WorkOrderNoTitle
        {
            get { return (string)GetValue(WorkOrderNoTitleProperty); }
            set { SetValue(WorkOrderNoTitleProperty, value); }
        }
        public string WorkOrderNoPath
        {
            get { return (string)GetValue(WorkOrderNoPathProperty); }
            set { SetValue(WorkOrderNoPathProperty, value); }
        }
        public DataTemplate WorkOrderNoTemplate
        {
            get { return (DataTemplate)GetValue(WorkOrderNoTemplateProperty); }
            set { SetValue(WorkOrderNoTemplateProperty, value); }
        }
        public string FormulaNoPath
        {
            get { return (string)GetValue(FormulaNoPathProperty); }
            set { SetValue(FormulaNoPathProperty, value); }
        }
        public DataTemplate FormulaNoTemplate
        {
            get { return (DataTemplate)GetValue(FormulaNoTemplateProperty); }
            set { SetValue(FormulaNoTemplateProperty, value); }
        }
        public string BatchTitle
        {
            get { return (string)GetValue(BatchTitleProperty); }
            set { SetValue(BatchTitleProperty, value); }
        }
        public string BatchPath
        {
            get { return (string)GetValue(BatchPathProperty); }
            set { SetValue(BatchPathProperty, value); }
        }
        public DataTemplate BatchTemplate
        {
            get { return (DataTemplate)GetValue(BatchTemplateProperty); }
            set { SetValue(BatchTemplateProperty, value); }
        }

        #endregion TimeSchedule path

        #region other path

        /// <summary>
        /// These paths work like the column paths but drive per-row styling. Each one binds a
        /// member of the item to ccWorkOrderItem's ForegroundRowProperty, BorderThicknessProperty
        /// or BorderBrushProperty. For example, BorderBrushPath = "RowBrush" binds item.RowBrush to
        /// the row's BorderBrushProperty.
        /// </summary>
        public static readonly DependencyProperty ForegroundRowPathProperty = DependencyProperty.Register("ForegroundRowPath", typeof(string),
                                                                                   typeof(ccWorkOrderSchedule));

        public static readonly DependencyProperty BorderThicknessPathProperty = DependencyProperty.Register("BorderThicknessPath", typeof(string),
                                                                                   typeof(ccWorkOrderSchedule));

        public static readonly DependencyProperty BorderBrushPathProperty = DependencyProperty.Register("BorderBrushPath", typeof(string),
                                                                                typeof(ccWorkOrderSchedule));
        public string ForegroundRowPath
        {
            get { return (string)GetValue(ForegroundRowPathProperty); }
            set { SetValue(ForegroundRowPathProperty, value); }
        }
        public string BorderThicknessPath
        {
            get { return (string)GetValue(BorderThicknessPathProperty); }
            set { SetValue(BorderThicknessPathProperty, value); }
        }
        public string BorderBrushPath
        {
            get { return (string)GetValue(BorderBrushPathProperty); }
            set { SetValue(BorderBrushPathProperty, value); }
        }

        #endregion other path

        /// <summary>
        /// Overriding DefaultStyleKey makes WPF look for a style keyed by
        /// typeof(ccWorkOrderSchedule), usually in the theme dictionary, instead of using the
        /// ItemsControl style.
        /// </summary>
        static ccWorkOrderSchedule()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ccWorkOrderSchedule), new FrameworkPropertyMetadata(typeof(ccWorkOrderSchedule)));
        }

        /// <summary>
        /// The item container generator calls this for each container with its item, including a
        /// container reused for another item, so every binding is set anew here.
        /// </summary>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            // The base call runs first, so the standard ItemsControl container setup is done
            // before the row-specific bindings are added.
            base.PrepareContainerForItemOverride(element, item);

            // element is expected to be the ccWorkOrderItem returned by
            // GetContainerForItemOverride; the as-cast gives null for any other container type.
            ccWorkOrderItem item1 = element as ccWorkOrderItem;
            // A Binding with no Path has the source object itself as its value, so item1's Item
            // property receives the row's whole data item through its data context.
            Binding binding = new Binding();

            item1.SetBinding(ccWorkOrderItem.ItemProperty, binding);          // 해당 row에 대한 item 데이터

            // A column is bound only when its path is non-empty. An empty or null path leaves that
            // row property unbound, and the matching cell gets no value from the item.
            if (!string.IsNullOrEmpty(this.SerialNoPath))
            {
                // Each column gets its own Binding object. The reused variable holds only the
                // latest one, and SetBinding has already attached the earlier ones.
                binding = new Binding(this.SerialNoPath);
                item1.SetBinding(ccWorkOrderItem.SerialNoProperty, binding);
            }
            if (!string.IsNullOrEmpty(this.WorkOrderNoPath))
            {
                binding = new Binding(this.WorkOrderNoPath);
                item1.SetBinding(ccWorkOrderItem.WorkOrderNoProperty, binding);
            }
            if (!string.IsNullOrEmpty(this.FormulaNoPath))
            {
                binding = new Binding(this.FormulaNoPath);
                item1.SetBinding(ccWorkOrderItem.FormulaNoProperty, binding);
            }
            if (!string.IsNullOrEmpty(this.BatchPath))
            {
                binding = new Binding(this.BatchPath);
                item1.SetBinding(ccWorkOrderItem.BatchProperty, binding);
            }

            if (!string.IsNullOrEmpty(this.ForegroundRowPath))
            {
                binding = new Binding(this.ForegroundRowPath);
                item1.SetBinding(ccWorkOrderItem.ForegroundRowProperty, binding);
            }

            // binding Border
            if (!string.IsNullOrEmpty(this.BorderThicknessPath))
            {
                // Per-row border bindings let each item carry its own frame width and colour. The
                // value at BorderThicknessPath has to convert to Thickness, and the value at
                // BorderBrushPath to Brush.
                binding = new Binding(this.BorderThicknessPath);
                item1.SetBinding(ccWorkOrderItem.BorderThicknessProperty, binding);
            }
            if (!string.IsNullOrEmpty(this.BorderBrushPath))
            {
                binding = new Binding(this.BorderBrushPath);
                item1.SetBinding(ccWorkOrderItem.BorderBrushProperty, binding);
            }

            // binding DataTemplate
            item1.SerialNoTemplate = this.SerialNoTemplate;
            // Template values are copied even when they are null, so a row's templates match this
            // control's values at the moment the row was prepared.
            item1.WorkOrderNoTemplate = this.WorkOrderNoTemplate;
            item1.FormulaNoTemplate = this.FormulaNoTemplate;
            item1.BatchTemplate = this.BatchTemplate;
        }

        /// <summary>
        /// Each generated row is a new ccWorkOrderItem, which lets PrepareContainerForItemOverride
        /// reach the row-specific dependency properties.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new ccWorkOrderItem();
        }
    }
}
