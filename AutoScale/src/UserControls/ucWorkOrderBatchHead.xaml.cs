/*
 * Header control for work order batches whose code-behind only loads its XAML; all appearance
 * comes from the markup, and the Loaded handler is empty.
 */
using System.Windows;
using System.Windows.Controls;

namespace AutoScale.UserControls
{
    /// <summary>
    /// ucWorkOrderBatchHead.xaml 的交互逻辑
    /// </summary>
    public partial class ucWorkOrderBatchHead : UserControl
    {
        public ucWorkOrderBatchHead()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
