/*
 * Message window that shows a title and text, with red text when built as an alarm, and closes
 * itself after a countdown shown on its close button. Window_Loaded copies the stored strings into
 * the window and starts FunctionClose, which runs on a background task and sends every UI change
 * through the Dispatcher. The isClose field is shared between the UI thread and that task:
 * FunctionClose clears it, and btnClose_Click sets it so the countdown stops at its next check.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace AutoScale
{
    /// <summary>
    /// WMsgBox.xaml 的交互逻辑
    /// </summary>
    public partial class WMsgBox : Window
    {
        private string MsgTitle = string.Empty;
        private string MsgContent = string.Empty;
        private bool isAlarm=false;
        /// <summary>
        /// True stops the countdown task; FunctionClose resets it to false when the countdown
        /// starts.
        /// </summary>
        private bool isClose = true;
        public WMsgBox(string msgTitle, string msgContent)
        {
            InitializeComponent();
            MsgTitle = msgTitle;
            MsgContent = msgContent;
        }

        public WMsgBox(string msgTitle, string msgContent,bool isAlarm)
        {
            InitializeComponent();
            MsgTitle = msgTitle;
            MsgContent = msgContent;
            this.isAlarm = isAlarm;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Title = MsgTitle;
                this.tbMsg.Text = MsgContent;

                if (isAlarm)
                {
                    this.tbMsg.Foreground = new SolidColorBrush(Colors.Red);
                }

                FunctionClose();
            }
            catch (Exception ex)
            { 
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                isClose = true;
                this.Close();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 倒计时自动关闭
        /// </summary>
        private void FunctionClose()
        {
            try
            {
                isClose = false;
                System.Threading.Tasks.Task task = new System.Threading.Tasks.Task(() =>
                {
                    int Time = 5;

                    // Time * 1000 >= 0 holds while Time >= 0, so the label reads Close(5) down to
                    // Close(0): six one-second passes before the automatic close.
                    while (Time * 1000 >= 0)
                    {
                        // Checked once per second, so after a manual close the task returns within
                        // about a second without touching the window again.
                        if (isClose)
                            return;

                        // The task runs off the UI thread, so the button label has to be changed
                        // through the Dispatcher.
                        this.btnClose.Dispatcher.Invoke(new Action(() =>
                        {
                            try
                            {
                                btnClose.Content = "Close(" + Time + ")";
                            }
                            catch (Exception ex)
                            {
                            }
                        }));

                        System.Threading.Thread.Sleep(1000);
                        Time--;
                    }

                    //Close
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        try
                        {
                            this.Close();
                        }
                        catch (Exception ex)
                        { 
                        }
                    }));

                });

                task.Start();
            }
            catch (Exception ex)
            {
            }
        }


    }
}
