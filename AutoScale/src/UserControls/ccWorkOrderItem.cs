/*
 * Provides a templated WPF control for one work-order row: it registers an Item object, four
 * string fields each paired with a DataTemplate, and a row text brush. When its template is
 * applied, it looks up four ContentControls named PART_SerialNo, PART_WorkOrderNo, PART_FormulaNo
 * and PART_Batch. For each one that is found and whose matching template is set, it shows the same
 * Item through that template. The parts take Item and the templates as they are at that moment; no
 * change callbacks are registered, so later changes reach the parts only when the template is
 * applied again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace AutoScale.UserControls
{
    /// <summary>
    /// 子面板控件
    /// </summary>
    public class ccWorkOrderItem : Control
    {
        /// <summary>
        /// Assigned once in the static constructor; registered without metadata, so Item and every
        /// field and template below default to null.
        /// </summary>
        public static DependencyProperty ItemProperty;

        public static DependencyProperty SerialNoProperty;
        public static DependencyProperty SerialNoTemplateProperty;

        public static DependencyProperty WorkOrderNoProperty;
        public static DependencyProperty WorkOrderNoTemplateProperty;

        public static DependencyProperty FormulaNoProperty;
        public static DependencyProperty FormulaNoTemplateProperty;

        public static DependencyProperty BatchProperty;
        public static DependencyProperty BatchTemplateProperty;

        /// <summary>
        /// The only property here registered with metadata: its default is a SolidColorBrush of RGB
        /// (18, 250, 177).
        /// </summary>
        public static readonly DependencyProperty ForegroundRowProperty;

        static ccWorkOrderItem()
        {
            ItemProperty = DependencyProperty.Register("Item", typeof(object), typeof(ccWorkOrderItem));

            SerialNoProperty = DependencyProperty.Register("SerialNo", typeof(string), typeof(ccWorkOrderItem));
            SerialNoTemplateProperty = DependencyProperty.Register("SerialNoTemplate", typeof(System.Windows.DataTemplate), typeof(ccWorkOrderItem));

            WorkOrderNoProperty = DependencyProperty.Register("WorkOrderNo", typeof(string), typeof(ccWorkOrderItem));
            WorkOrderNoTemplateProperty = DependencyProperty.Register("WorkOrderNoTemplate", typeof(System.Windows.DataTemplate), typeof(ccWorkOrderItem));

            FormulaNoProperty = DependencyProperty.Register("FormulaNo", typeof(string), typeof(ccWorkOrderItem));
            FormulaNoTemplateProperty = DependencyProperty.Register("FormulaNoTemplate", typeof(System.Windows.DataTemplate), typeof(ccWorkOrderItem));

            BatchProperty = DependencyProperty.Register("Batch", typeof(string), typeof(ccWorkOrderItem));
            BatchTemplateProperty = DependencyProperty.Register("BatchTemplate", typeof(System.Windows.DataTemplate), typeof(ccWorkOrderItem));

            // 明细行文本色属性定义
            ForegroundRowProperty =
                DependencyProperty.Register("ForegroundRow",
                                            typeof(Brush),
                                            typeof(ccWorkOrderItem),
                                            new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(18, 250, 177))));

            // Points the default style lookup at the ccWorkOrderItem type; without it the control
            // gets no template from its default style, and the parts below are never filled.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ccWorkOrderItem), new FrameworkPropertyMetadata(typeof(ccWorkOrderItem)));
        }



        /// <summary>
        /// The row's data object; each part receives this same object as Content, and that part's
        /// DataTemplate decides which of its values is shown.
        /// </summary>
        public object Item
        {
            get
            {
                return GetValue(ItemProperty);
            }
            set
            {
                SetValue(ItemProperty, value);
            }
        }

        #region SerialNo
        public string SerialNo
        {
            get
            {
                return (string)GetValue(SerialNoProperty);
            }
            set
            {
                SetValue(SerialNoProperty, value);
            }
        }

        /// <summary>
        /// Read only in OnApplyTemplate; while null, PART_SerialNo keeps whatever content its own
        /// template gives it.
        /// </summary>
        public DataTemplate SerialNoTemplate
        {
            get
            {
                return (DataTemplate)GetValue(SerialNoTemplateProperty);
            }
            set
            {
                SetValue(SerialNoTemplateProperty, value);
            }
        }
        #endregion

        #region WorkOrderNo
        public string WorkOrderNo
        {
            get
            {
                return (string)GetValue(WorkOrderNoProperty);
            }
            set
            {
                SetValue(WorkOrderNoProperty, value);
            }
        }

        public DataTemplate WorkOrderNoTemplate
        {
            get
            {
                return (DataTemplate)GetValue(WorkOrderNoTemplateProperty);
            }
            set
            {
                SetValue(WorkOrderNoTemplateProperty, value);
            }
        }
        #endregion

        #region FormulaNo
        public string FormulaNo
        {
            get
            {
                return (string)GetValue(FormulaNoProperty);
            }
            set
            {
                SetValue(FormulaNoProperty, value);
            }
        }

        public DataTemplate FormulaNoTemplate
        {
            get
            {
                return (DataTemplate)GetValue(FormulaNoTemplateProperty);
            }
            set
            {
                SetValue(FormulaNoTemplateProperty, value);
            }
        }
        #endregion

        #region Batch
        public string Batch
        {
            get
            {
                return (string)GetValue(BatchProperty);
            }
            set
            {
                SetValue(BatchProperty, value);
            }
        }

        public DataTemplate BatchTemplate
        {
            get
            {
                return (DataTemplate)GetValue(BatchTemplateProperty);
            }
            set
            {
                SetValue(BatchTemplateProperty, value);
            }
        }
        #endregion

        /// <summary>
        /// 明细行文本色
        /// </summary>
        public Brush ForegroundRow
        {
            set { SetValue(ForegroundRowProperty, value); }
            get { return (Brush)GetValue(ForegroundRowProperty); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // FindName returns null when the template has no element of that name; an element of
            // that name that is not a ContentControl makes this cast throw, and nothing here
            // catches it.
            ContentControl _PART_SerialNo = (ContentControl)Template.FindName("PART_SerialNo", this);
            // Both are required: a part without a template, or a template without a part, is left
            // untouched. For example, with no SerialNoTemplate, PART_SerialNo keeps its own
            // content.
            if (_PART_SerialNo != null && SerialNoTemplate != null)
            {
                _PART_SerialNo.Content = Item;
                _PART_SerialNo.ContentTemplate = SerialNoTemplate;
            }

            // Same lookup and guard for the work order column, again with Item as Content.
            ContentControl _PART_WorkOrderNo = (ContentControl)Template.FindName("PART_WorkOrderNo", this);
            if (_PART_WorkOrderNo != null && WorkOrderNoTemplate != null)
            {
                _PART_WorkOrderNo.Content = Item;
                _PART_WorkOrderNo.ContentTemplate = WorkOrderNoTemplate;
            }

            // Same lookup and guard for the formula column.
            ContentControl _PART_FormulaNo = (ContentControl)Template.FindName("PART_FormulaNo", this);
            if (_PART_FormulaNo != null && FormulaNoTemplate != null)
            {
                _PART_FormulaNo.Content = Item;
                _PART_FormulaNo.ContentTemplate = FormulaNoTemplate;
            }

            // Same lookup and guard for the batch column, the last of the four.
            ContentControl _PART_Batch = (ContentControl)Template.FindName("PART_Batch", this);
            if (_PART_Batch != null && BatchTemplate != null)
            {
                _PART_Batch.Content = Item;
                _PART_Batch.ContentTemplate = BatchTemplate;
            }
        }

    }
}
