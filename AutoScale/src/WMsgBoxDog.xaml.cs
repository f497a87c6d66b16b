/*
 * Alert window tied to a shared static isMsgShow flag. It shows a title and message, red when
 * built as an alarm, and stays open only while that flag is true. Window_Loaded applies the text
 * and calls frmClose, whose background task polls the flag once a second and closes the window
 * through the Dispatcher once the flag turns false. The close button and Window_Closed both clear
 * the flag, so however the window goes, the polling loop ends. FunctionClose is a separate
 * countdown driven by isClose.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace AutoScale
{
    /// <summary>
    /// WMsgBoxDog.xaml 的交互逻辑
    /// </summary>
    public partial class WMsgBoxDog : Window
    {
        private string MsgTitle = string.Empty;
        private string MsgContent = string.Empty;
        private bool isAlarm = false;
        /// <summary>
        /// Used only by FunctionClose; frmClose does not look at it.
        /// </summary>
        private bool isClose=true;

        public WMsgBoxDog(string msgTitle, string msgContent)
        {
            InitializeComponent();
            MsgTitle = msgTitle;
            MsgContent = msgContent;
        }

        public WMsgBoxDog(string msgTitle, string msgContent, bool isAlarm)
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

                this.frmClose();
            }
            catch (Exception ex)
            {
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clearing the flag before closing also lets the frmClose task leave its loop.
                Business.Common.SystemClass.RealTimeSoftDogValue.RealTimeSoftDogNotify.isMsgShow = false;
                isClose = true;
                this.Close();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// If isMsgShow is already false when this runs, the loop is skipped and the window closes
        /// as soon as the task starts.
        /// </summary>
        private void frmClose()
        {
            try
            {
                isClose = false;
                System.Threading.Tasks.Task task = new System.Threading.Tasks.Task(() =>
                {
                    // Polling with a one-second sleep means the window can stay up for about a
                    // second after the flag is cleared elsewhere.
                    while (Business.Common.SystemClass.RealTimeSoftDogValue.RealTimeSoftDogNotify.isMsgShow)
                    {
                        System.Threading.Thread.Sleep(1000);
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

                    // Runs while Time >= 0, so the button counts from Close(5) down to Close(0)
                    // before closing, about six seconds; a true isClose stops it on the next pass.
                    while (Time * 1000 >= 0)
                    {
                        if (isClose)
                            return;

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

        /// <summary>
        /// Resetting the flag here covers closes that bypass the button, such as the window's own
        /// close control, so the polling task does not keep running.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            Business.Common.SystemClass.RealTimeSoftDogValue.RealTimeSoftDogNotify.isMsgShow = false;
        }
    }
}
