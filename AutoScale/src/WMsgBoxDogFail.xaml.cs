/*
 * Alert window that shows a title and message, red when built as an alarm, and has no timer, so it
 * stays until the user closes it. Closing it by any route raises Window_Closed, which ends the
 * whole process with exit code 0.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace AutoScale
{
    /// <summary>
    /// WMsgBoxDogFail.xaml 的交互逻辑
    /// </summary>
    public partial class WMsgBoxDogFail : Window
    {
        private string MsgTitle = string.Empty;
        private string MsgContent = string.Empty;
        private bool isAlarm = false;
        private bool isClose = true;

        public WMsgBoxDogFail(string msgTitle, string msgContent)
        {
            InitializeComponent();
            MsgTitle = msgTitle;
            MsgContent = msgContent;
        }

        public WMsgBoxDogFail(string msgTitle, string msgContent, bool isAlarm)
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
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Both this handler and Window_Closed call Environment.Exit(0), so a button close ends the
        /// process.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Close();
                Environment.Exit(0);
            }
            catch (Exception ex)
            {
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            Environment.Exit(0);
        }
    }
}
