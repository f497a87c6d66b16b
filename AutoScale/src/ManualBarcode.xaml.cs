/*
 * Takes a barcode typed by hand and passes it, trimmed and upper-cased, to the
 * manualBarcodeComplete delegate. Enter submits and F8 closes the window. TextChanged keeps the
 * box trimmed and upper-cased while the user types.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AutoScale
{
    /// <summary>
    /// ManualBarcode.xaml 的交互逻辑
    /// </summary>
    public partial class ManualBarcode : Window
    {
        /// <summary>
        /// 收到條碼委託
        /// </summary>
        /// <param name="s"></param>
        public delegate void ManualBarcodeComplete(string s);
        public ManualBarcode()
        {
            InitializeComponent();

            // Typing goes straight into the barcode box.
            txtBarcode.Focus();
        }

        /// <summary>
        /// 收到條碼事件
        /// </summary>
        public ManualBarcodeComplete manualBarcodeComplete;
        
        private void SomeCommandAction(object sender, ExecutedRoutedEventArgs e)
        {
            // The command is chosen by its Text.
            string str = ((System.Windows.Input.RoutedUICommand)(e.Command)).Text;

            switch (str)
            {
                case "Enter":
                    // Blank or whitespace-only input sends nothing.
                    if (!string.IsNullOrEmpty(txtBarcode.Text.Trim()))//如果輸入的是空格,則忽略.
                    {
                        if (manualBarcodeComplete != null)
                        {
                            manualBarcodeComplete(txtBarcode.Text.Trim().ToUpper());
                        }

                        // Selecting all lets the next entry replace the text just sent.
                        txtBarcode.SelectAll();
                    }
                    break;

                case "F8"://关闭窗口
                    this.Close();
                    break;
            }
        }

        /// <summary>
        /// 強制转换小写为大写
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtBarcode_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Assigning Text raises TextChanged again, but cleaning the text a second time leaves
            // it unchanged.
            txtBarcode.Text = txtBarcode.Text.Trim().ToUpper();
            // The assignment moves the caret, so it is put back at the end.
            this.txtBarcode.SelectionStart = this.txtBarcode.Text.Length;//把光标重置到最后
        }
    }
}
