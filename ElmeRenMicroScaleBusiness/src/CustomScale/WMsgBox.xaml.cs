/*
 * Shows a message window whose title and text come from the constructor, with the text in red when
 * it is flagged as an alarm, and closes itself after a countdown shown on the close button.
 * Window_Loaded fills in the text and then calls FunctionClose. FunctionClose starts a background
 * task that ticks once per second. btnClose_Click sets isClose before closing, which makes that
 * task stop early.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace ElmeRen.MicroScale.Business.CustomScale
{
    /// <summary>
    /// WMsgBox.xaml 的互動邏輯
    /// </summary>
    public partial class WMsgBox : Window
    {
        private string MsgTitle = string.Empty;

        private string MsgContent = string.Empty;

        private bool isAlarm = false; // 是否是警告訊息
        /// <summary>
        /// Starts true and is set false when the countdown begins; setting it true again ends the
        /// countdown task at its next check.
        /// </summary>
        private bool isClose = true;

        public WMsgBox(string msgTitle, string msgContent)
        {
            InitializeComponent();
            MsgTitle = msgTitle;
            MsgContent = msgContent;
        }

        public WMsgBox(string msgTitle, string msgContent, bool isAlarm)
        {
            InitializeComponent();
            MsgTitle = msgTitle;
            MsgContent = msgContent;
            this.isAlarm = isAlarm;
        }
        #region 程式區
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Title = MsgTitle;
                tbMsg.Text = MsgContent;
                if (isAlarm)
                {
                    tbMsg.Foreground = new SolidColorBrush(System.Windows.Media.Colors.Red);
                }
                FunctionClose();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 關閉當前訊息視窗
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Set before Close so the countdown task returns at its next tick instead of
                // calling Close a second time.
                isClose = true;
                this.Close();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 關閉機能
        /// </summary>
        private void FunctionClose()
        {
            try
            {
                this.isClose = false;
                var task = new System.Threading.Tasks.Task(() =>
                {
                    // Time*1000 >= 0 holds while Time is 0 or more, so the button shows 5 down to
                    // 0 over six ticks, about six seconds before the window closes.
                    for (int Time = 5; Time * 1000 >= 0; Time--)
                    {
                        if (this.isClose)
                            return;
                        // Invoke runs synchronously on the UI thread, so the label shows the
                        // current Time before the loop decrements it.
                        this.btnClose.Dispatcher.Invoke(new Action(() =>
                        {
                            try
                            {
                                this.btnClose.Content = "Close(" + Time.ToString() + ")";
                            }
                            catch (Exception) { }
                        }));

                        System.Threading.Thread.Sleep(1000);
                    }
                    this.Dispatcher.Invoke(new Action(() => { try { this.Close(); } catch (Exception) { } }));
                });
                task.Start();
            }
            catch (Exception) { }
        }

        #endregion
    }
}
