/*
 * Shows a message window that closes itself after a countdown unless the user clicks Close first.
 * Each constructor sets the title and text, turns the text red for alarms, and starts
 * FunctionClose. FunctionClose runs a background task that updates the button label once a second
 * through the Dispatcher and then closes the window. The shared isClose field lets the button
 * click stop that task.
 */
using CustomScale.Business.Common;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CustomScale.Business.CustomScale
{
    /// <summary>
    /// WMsgBox.xaml 的交互逻辑
    /// </summary>
    public partial class WMsgBox : Window
    {
        private string MsgTitle = string.Empty;
        private string MsgContent = string.Empty;
        private bool isAlarm = false;

        public WMsgBox(string msgTitle, string msgContent, bool isAlarm)
        {
            InitializeComponent();
            MsgTitle = msgTitle;
            MsgContent = msgContent;
            this.isAlarm = isAlarm;

            try
            {
                this.Title = MsgTitle;
                this.tbMsg.Text = MsgContent;

                if (this.isAlarm)
                {
                    this.tbMsg.Foreground = new SolidColorBrush(Colors.Red);
                }

                //倒计时关闭消息
                FunctionClose();
            }
            catch (Exception ex)
            {


            }
        }

        /// <summary>
        /// Its initializer runs before either constructor body, so it starts as true. FunctionClose
        /// sets it to false, and the Close button sets it back to true so the task stops instead of
        /// closing the window a second time.
        /// </summary>
        private bool isClose = true;
        public WMsgBox(string msgTitle, string msgContent)
        {
            InitializeComponent();
            MsgTitle = msgTitle;
            MsgContent = msgContent;

            try
            {
                this.Title = MsgTitle;
                this.tbMsg.Text = MsgContent;

                // This constructor never sets isAlarm, so it stays false and the text keeps its
                // default color.
                if (this.isAlarm)
                {
                    this.tbMsg.Foreground = new SolidColorBrush(Colors.Red);
                }
                //倒计时关闭消息
                FunctionClose();
            }
            catch (Exception ex)
            {


            }
        }

        /// <summary>
        /// 倒计时关闭消息
        /// </summary>
        private void FunctionClose()
        {
            Task task;
            try
            {
                isClose = false;
                Action a = (() =>
                {
                    Action b;
                    // Time runs 5, 4, … 0, since Time * 1000 >= 0 holds while Time is not
                    // negative. The label therefore shows Close(5) down to Close(0), and the
                    // window closes about six seconds after it opens.
                    for (int Time = 5; Time * 1000 >= 0; Time--)
                    {
                        // isClose is checked only at the top of each pass, so a click is noticed
                        // up to a second later.
                        if (isClose == true)
                            return;
                        // Dispatcher.Invoke waits for the UI thread to run the update, so the
                        // label shows the current Time before the loop sleeps and counts down.
                        btnClose.Dispatcher.Invoke(b = () =>
                        {
                            try
                            {
                                btnClose.Content = "Close(" + Time.ToString() + ")";
                            }
                            catch (Exception ex)
                            {
                            }
                        });
                        Thread.Sleep(1000);
                    }
                    this.Dispatcher.Invoke((Action)(() =>
                    {
                        try
                        {
                            this.Close();
                        }
                        catch (Exception ex)
                        {
                            //异常捕获
                        }

                    }));
                });

                task = new Task(a);
                task.Start();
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
    }
}
