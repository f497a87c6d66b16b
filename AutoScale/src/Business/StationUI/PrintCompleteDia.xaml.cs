/*
 * A window that shows one batch-completion text in txtCompleteInfo and closes when OK is clicked.
 */
using System.Windows;

namespace AutoScale.Business.StationUI
{
    /// <summary>
    /// 批次完成信息对话框(SMicroScale.WorkOrderBatchComplete 打开)
    /// </summary>
    public partial class PrintCompleteDia : Window
    {
        public PrintCompleteDia()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 完成信息: 工单号, 称重单号, 净重, 实际总量…以逗号分隔
        /// </summary>
        public string StrCompleteInfo
        {
            // Reads and writes the text box directly, so it works only after InitializeComponent
            // in the constructor has created the control.
            get { return txtCompleteInfo.Text; }
            set { txtCompleteInfo.Text = value; }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
