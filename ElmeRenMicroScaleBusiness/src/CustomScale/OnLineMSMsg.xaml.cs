/*
 * Shows a message window for a work order. The constructors only store the title, the text and two
 * display switches, and Window_Loaded applies them once the window's controls exist. The alarm
 * switch turns the text red. The work-order-end switch decides which of the two columns of the
 * button grid gets all the width. Each of the three button handlers raises its parameterless
 * event, if anyone has subscribed, and then closes the window, so callers must attach their
 * handlers before the window is shown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace ElmeRen.MicroScale.Business.CustomScale
{
    /// <summary>
    /// OnLineMSMsg.xaml 的交互逻辑
    /// </summary>
    public partial class OnLineMSMsg : Window
    {
        /// <summary>
        /// 工单开工委托
        /// </summary>
        public delegate void WorkOrderStartArgs();
        /// <summary>
        /// Raised by btnWOStart_Click with no arguments; the window closes right after the
        /// subscribers return.
        /// </summary>
        public event WorkOrderStartArgs WorkOrderStartEvent;

        /// <summary>
        /// 工单完工委托
        /// </summary>
        public delegate void WorkOrderEndArgs();
        /// <summary>
        /// Raised by btnWOEnd_Click, after which the window closes.
        /// </summary>
        public event WorkOrderEndArgs WorkOrderEndEvent;

        /// <summary>
        /// 工单打印委托
        /// </summary>
        public delegate void WorkOrderPrintBarcodeArgs();
        /// <summary>
        /// Raised by btnWOPrint_Click, after which the window closes.
        /// </summary>
        public event WorkOrderPrintBarcodeArgs WorkOrderPrintBarcodeEvent;

        /// <summary>
        /// 消息标题
        /// </summary>
        private string MsgTitle = string.Empty;
        /// <summary>
        /// 消息内容
        /// </summary>
        private string MsgContent = string.Empty;
        /// <summary>
        /// 是否显示报警
        /// </summary>
        private bool isAlarm = false;
        /// <summary>
        /// 是否工单完工
        /// </summary>
        private bool isWorkOrderEnd = false;

        /// <summary>
        /// Leaves isAlarm and isWorkOrderEnd false, so the text keeps its default color and column
        /// 0 of the button grid is the visible one.
        /// </summary>
        public OnLineMSMsg(string msgTitle, string msgContent)
        {
            InitializeComponent();
            MsgTitle = msgTitle;
            MsgContent = msgContent;
        }

        /// <summary>
        /// Values are only stored here; nothing is shown until Window_Loaded copies them into the
        /// controls.
        /// </summary>
        public OnLineMSMsg(string msgTitle, string msgContent, bool isAlarm, bool isWorkOrderEnd)
        {
            InitializeComponent();
            MsgTitle = msgTitle;
            MsgContent = msgContent;
            this.isAlarm = isAlarm;
            this.isWorkOrderEnd = isWorkOrderEnd;
        }

        /// <summary>
        /// Any exception while applying the stored values is shown in a message box instead of
        /// propagating out of the Loaded event.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Title = MsgTitle;
                tbMsg.Text = MsgContent;
                if (isAlarm)
                {
                    tbMsg.Foreground = new SolidColorBrush(Colors.Red);
                }
                if (isWorkOrderEnd)
                {
                    // Loaded runs on the window's own thread, so this Invoke runs the lambda at
                    // once. A 0* column gets no width and a 1* column takes all the remaining
                    // width, so only column 1 is visible.
                    gdButton.Dispatcher.Invoke(new Action(() =>
                    {
                        gdButton.ColumnDefinitions[0].Width = new GridLength(0, GridUnitType.Star);
                        gdButton.ColumnDefinitions[1].Width = new GridLength(1, GridUnitType.Star);
                    }));

                }
                else
                {
                    // Inverse layout: column 0 takes the whole width and column 1 collapses.
                    gdButton.Dispatcher.Invoke(new Action(() =>
                    {
                        gdButton.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Star);
                        gdButton.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Star);
                    }));

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnWOStart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The event fires before Close, so if a subscriber throws, the catch shows the
                // message and the window stays open.
                if (WorkOrderStartEvent != null)
                    WorkOrderStartEvent();
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnWOEnd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same order as the start button: subscribers run first, then the window closes.
                if (WorkOrderEndEvent != null)
                    WorkOrderEndEvent();
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnWOPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same order again: raise the print event, then close.
                if (WorkOrderPrintBarcodeEvent != null)
                    WorkOrderPrintBarcodeEvent();
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

    }
}
