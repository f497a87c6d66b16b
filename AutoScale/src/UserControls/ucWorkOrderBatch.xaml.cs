/*
 * Pairs a work-order number with its batch text as two bindable string dependency properties, each
 * defaulting to an empty string rather than null, with no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace AutoScale.UserControls
{
    /// <summary>
    /// ucWorkOrderBatch.xaml 的交互逻辑
    /// </summary>
    public partial class ucWorkOrderBatch : UserControl
    {

        /// <summary>
        /// The field name differs from the registered name "WorkOrderNo"; bindings and XAML use the
        /// registered name.
        /// </summary>
        public static readonly DependencyProperty WoerkOrderNoProperty =
        DependencyProperty.Register("WorkOrderNo", typeof(string), typeof(ucWorkOrderBatch), new PropertyMetadata(""));
        public static readonly DependencyProperty BatchProperty = DependencyProperty.Register("Batch", typeof(string), typeof(ucWorkOrderBatch), new PropertyMetadata(""));
        public string WorkOrderNo
        {
            get { return (string)GetValue(WoerkOrderNoProperty); }
            set
            { SetValue(WoerkOrderNoProperty, value); }
        }
        public string Batch
        {
            get { return (string)GetValue(BatchProperty); }
            set
            { SetValue(BatchProperty, value); }
        }

        public ucWorkOrderBatch()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
