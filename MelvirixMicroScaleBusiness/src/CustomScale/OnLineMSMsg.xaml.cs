/*
 * Shows a message dialog whose title and text come from the constructor and are applied when the
 * window loads. Alarm text is shown in red, and isWorkOrderEnd chooses which of two button columns
 * is visible. Callers subscribe through the three public events, whose accessors forward to
 * private events. Each button click raises its event when a handler is attached and then closes
 * the window, so subscriptions must be in place before the user clicks. Any exception while
 * loading or clicking is shown in a message box instead of propagating.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Melvirix.MicroScale.Business.CustomScale
{
    /// <summary>
    /// OnLineMSMsg
    /// 动态提示信息
    /// </summary>
    public partial class OnLineMSMsg : Window
    {
        #region 信息框类型委托
        /// <summary>
        /// 开始
        /// </summary>
        public delegate void WorkOrderStartArgs();
        /// <summary>
        /// 结束
        /// </summary>
        public delegate void WorkOrderEndArgs();
        /// <summary>
        /// 标签
        /// </summary>
        public delegate void WorkOrderPrintBarcodeArgs();
        #endregion

        #region 变量定义
        //标题
        private string MsgTitle = string.Empty;
        //内容
        private string MsgContent = string.Empty;
        //报警
        private bool isAlarm = false;
        //注册开始按钮
        private event WorkOrderStartArgs WorkOrderStart = null;
        //注册结束按钮
        private event WorkOrderEndArgs WorkOrderEnd = null;
        //注册标签按钮
        private event WorkOrderPrintBarcodeArgs WorkOrderPrintBarcode = null;
        #endregion

        #region 构造函数 · OnLineMSMsg(string msgTitle, string msgContent)
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="msgTitle"></param>
        /// <param name="msgContent"></param>
        public OnLineMSMsg(string msgTitle, string msgContent)
        {
            // With this constructor isAlarm and isWorkOrderEnd keep their false defaults, so the
            // text keeps its default colour and Window_Loaded shows the first button column.
            InitializeComponent();
            this.MsgTitle = msgTitle;
            this.MsgContent = msgContent;
        }
        #endregion

        #region 构造函数 · OnLineMSMsg(string msgTitle, string msgContent, bool isAlarm, bool isWorkOrderEnd)
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="msgTitle"></param>
        /// <param name="msgContent"></param>
        /// <param name="isAlarm"></param>
        /// <param name="isWorkOrderEnd"></param>
        public OnLineMSMsg(string msgTitle, string msgContent, bool isAlarm, bool isWorkOrderEnd)
        {
            // The values are only stored here; they take effect in Window_Loaded, after
            // InitializeComponent has built tbMsg and gdButton.
            InitializeComponent();
            this.MsgTitle = msgTitle;
            this.MsgContent = msgContent;
            this.isAlarm = isAlarm;
            this.isWorkOrderEnd = isWorkOrderEnd;
        }
        #endregion

        #region 窗体加载 · Window_Loaded(object sender, RoutedEventArgs e)
        /// <summary>
        /// 窗体加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Title = MsgTitle;
                this.tbMsg.Text = MsgContent;
                // Only the alarm case sets a brush, so a dialog that is not an alarm keeps
                // whatever foreground the markup gives tbMsg.
                if (isAlarm)
                {
                    this.tbMsg.Foreground = new SolidColorBrush(Colors.Red);
                }
                // A star width of 0 collapses a column and a star width of 1 lets it take all
                // remaining space, so exactly one of the two columns is visible: the second when
                // isWorkOrderEnd is true, the first otherwise.
                if (isWorkOrderEnd)
                {
                    gdButton.Dispatcher.Invoke(new Action(() =>
                    {
                        gdButton.ColumnDefinitions[0].Width = new GridLength(0, GridUnitType.Star);
                        gdButton.ColumnDefinitions[1].Width = new GridLength(1, GridUnitType.Star);
                    }));
                }
                else
                {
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
        #endregion

        #region 开始按钮注册 · WorkOrderStartEvent
        /// <summary>
        /// 开始按钮注册
        /// </summary>
        public event WorkOrderStartArgs WorkOrderStartEvent
        {
            // The accessors forward handlers to the private WorkOrderStart event, so outside code
            // can subscribe and unsubscribe but only this window can raise it.
            add
            {
                this.WorkOrderStart += value;
            }
            remove
            {
                this.WorkOrderStart -= value;
            }
        }
        #endregion

        #region 开始按钮事件 · btnWOStart_Click(object sender, RoutedEventArgs e)
        /// <summary>
        /// 开始按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWOStart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The null check lets the button work with no subscriber; the window still closes.
                if (WorkOrderStart != null)
                {
                    WorkOrderStart();
                }
                // Close runs after the handler returns, so the handler sees the window still open;
                // if the handler throws, Close is skipped and the window stays open behind the
                // error box.
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region 结束按钮注册 · WorkOrderEndEvent
        /// <summary>
        /// 结束按钮注册
        /// </summary>
        public event WorkOrderEndArgs WorkOrderEndEvent
        {
            add
            {
                this.WorkOrderEnd += value;
            }
            remove
            {
                this.WorkOrderEnd -= value;
            }
        }
        #endregion

        #region 结束按钮事件 · btnWOEnd_Click(object sender, RoutedEventArgs e)
        /// <summary>
        /// 结束按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWOEnd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (WorkOrderEnd != null)
                {
                    // Same order as the start button: the handler runs first, then Close, which a
                    // throwing handler prevents.
                    WorkOrderEnd();
                }
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private bool isClose = true;
        /// <summary>
        /// Set only by the four-argument constructor and read in Window_Loaded to choose the
        /// visible button column.
        /// </summary>
        private bool isWorkOrderEnd = false;
        #endregion

        #region 标签按钮注册 · WorkOrderPrintBarcodeEvent
        /// <summary>
        /// 标签按钮注册
        /// </summary>
        public event WorkOrderPrintBarcodeArgs WorkOrderPrintBarcodeEvent
        {
            add
            {
                this.WorkOrderPrintBarcode += value;
            }
            remove
            {
                this.WorkOrderPrintBarcode -= value;
            }
        }
        #endregion

        #region 标签按钮事件 · btnWOPrint_Click(object sender, RoutedEventArgs e)
        /// <summary>
        /// 标签按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWOPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Raises the label-print handler, if any, then closes, matching the other two
                // buttons.
                if (WorkOrderPrintBarcode != null)
                {
                    WorkOrderPrintBarcode();
                }
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion
    }
}
