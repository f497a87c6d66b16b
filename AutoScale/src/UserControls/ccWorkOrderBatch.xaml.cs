/*
 * Code-behind for one scale column. Its dependency properties are bound by the XAML to show the
 * work order, batch, totals, and live and set values. Two alarm flags turn the live value or the
 * batch text red. Write-only setters pass visibility, border thickness and corner radius straight
 * to named elements.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace AutoScale.UserControls
{
    /// <summary>
    /// One measuring scale of the AutoMachine screens: live and set value on top, the batch it
    /// weighs for below (bound to MeasuringScaleRealValue_NO_nn). An alarm paints its value red.
    /// With showScale hidden and NotshowScale visible the column shows the row titles instead.
    /// </summary>
    public partial class ccWorkOrderBatch : UserControl
    {
        /// <summary>
        /// The registered names drop the x prefix of these fields: bindings use the registered
        /// name, such as WorkOrderNo, while code that calls GetValue or SetValue uses the field.
        /// </summary>
        public static readonly DependencyProperty xWorkOrderNo = DependencyProperty.Register("WorkOrderNo", typeof(string), typeof(ccWorkOrderBatch));
        public static readonly DependencyProperty xBatch = DependencyProperty.Register("Batch", typeof(string), typeof(ccWorkOrderBatch));
        public static readonly DependencyProperty xSetTotalValue = DependencyProperty.Register("SetTotalValue", typeof(string), typeof(ccWorkOrderBatch));
        public static readonly DependencyProperty xActualTotalValue = DependencyProperty.Register("ActualTotalValue", typeof(string), typeof(ccWorkOrderBatch));
        public static readonly DependencyProperty xScaleRealValue = DependencyProperty.Register("ScaleRealValue", typeof(string), typeof(ccWorkOrderBatch));
        public static readonly DependencyProperty xSetWeightingValue = DependencyProperty.Register("SetWeightingValue", typeof(string), typeof(ccWorkOrderBatch));
        /// <summary>
        /// The callback runs only when the value changes, so the XAML foreground stays until the
        /// first change; true paints red, and false paints white.
        /// </summary>
        public static readonly DependencyProperty xScaleAlarm = DependencyProperty.Register("ScaleAlarm", typeof(bool), typeof(ccWorkOrderBatch),
            new PropertyMetadata(false, (p, args) => { ((ccWorkOrderBatch)p).tbScaleRealValue.Foreground = (bool)args.NewValue ? Brushes.Red : Brushes.White; }));
        public static readonly DependencyProperty xBatchAlarm = DependencyProperty.Register("BatchAlarm", typeof(bool), typeof(ccWorkOrderBatch),
            new PropertyMetadata(false, (p, args) => { ((ccWorkOrderBatch)p).tbBatch.Foreground = (bool)args.NewValue ? Brushes.Red : Brushes.White; }));

        public ccWorkOrderBatch()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both scale panels take the same visibility. The title panels are set separately through
        /// NotshowScale, so a caller sets the two to opposite values to switch between modes.
        /// </summary>
        public Visibility showScale
        {
            set { spScale.Visibility = value; spBatch.Visibility = value; }
        }

        public Visibility NotshowScale
        {
            set { spScaleTitle.Visibility = value; spBatchTitle.Visibility = value; }
        }

        /// <summary>
        /// These are plain CLR setters, not dependency properties, so they can be set from XAML
        /// attributes or from code but cannot be bound or animated.
        /// </summary>
        public Thickness OutsideTopThickness { set { bdOutsideTop.BorderThickness = value; } }
        public CornerRadius OutsideTopCornerRadius { set { bdOutsideTop.CornerRadius = value; } }
        public Thickness InsideTopThickness { set { bdInsideTop.BorderThickness = value; } }
        public CornerRadius InsideTopCornerRadius { set { bdInsideTop.CornerRadius = value; } }
        public Thickness OutsideBottomThickness { set { bdOutsideBottom.BorderThickness = value; } }
        public CornerRadius OutsideBottomCornerRadius { set { bdOutsideBottom.CornerRadius = value; } }
        public Thickness InsideBottomThickness { set { bdInsideBottom.BorderThickness = value; } }
        public CornerRadius InsideBottomCornerRadius { set { bdInsideBottom.CornerRadius = value; } }
    }
}
