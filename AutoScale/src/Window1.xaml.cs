/*
 * Test window whose ccTank_ccClick handler shows the work order number and the bucket number
 * joined by a colon, for example WO1:3.
 */
using System.Windows;
using System.Windows.Controls;

namespace AutoScale
{
    /// <summary>
    /// Window1.xaml 的交互逻辑
    /// </summary>
    public partial class Window1 : Window
    {
        public Window1()
        {
            InitializeComponent();

          
        }

        private void ccTank_ccClick(string BucketNO,string WorkOrderNo, object obj)
        {
            MessageBox.Show(WorkOrderNo+":" + BucketNO);
        }
        
    }
}
