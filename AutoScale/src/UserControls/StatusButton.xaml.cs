/*
 * Shows a status button that, when clicked, raises BtnMouseClick and then relabels and recolours
 * itself from StateCode. Subscribers run before StateCode is read, so a handler can set a new code
 * during the event and the button shows it straight away.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace AutoScale.UserControls
{
    /// <summary>
    /// StatusButton.xaml 的互動邏輯
    /// </summary>
    public partial class StatusButton : UserControl
    {
        private DeviceService.FatekProtocol fp;
        private AutoScale.Business.Common.SystemClass.DeviceService ds = new AutoScale.Business.Common.SystemClass.DeviceService();

        /// <summary>
        /// Starts at 1, the IDLE case, though the button's label and colour change only when it is
        /// clicked.
        /// </summary>
        private int _statecode = 1;

        #region 共用Event
        public int StateCode
        {
            set
            {
                _statecode = value;
            }
            get { return _statecode; }
        }
        #endregion

        private DispatcherTimer timer;

        #region 事件委派
        /// <summary>
        /// Subscribers receive the clicked StatusButton itself as obj.
        /// </summary>
        public delegate void MenuMouseEventArgs(object obj);
        public event MenuMouseEventArgs BtnMouseClick;
        #endregion

        public StatusButton()
        {
            InitializeComponent();
        }

        #region 開關按鈕

        private void btnStatus_Click(object sender, RoutedEventArgs e)
        {
            // With no subscriber the click does nothing, not even a repaint.
            if (BtnMouseClick != null)
            {
                BtnMouseClick(this);

                // Codes 0 to 3 map to ERROR, IDLE, READY and RUNNING with their own colours; any
                // other value leaves the label and background as they were.
                switch (StateCode)
                {
                    case 0:
                        btnStatus.Content = "ERROR";
                        btnStatus.Background = new SolidColorBrush(Color.FromRgb(255, 0, 0));
                        break;
                    case 1:
                        btnStatus.Content = "IDLE";
                        btnStatus.Background = new SolidColorBrush(Color.FromRgb(230, 146, 4));
                        break;
                    case 2:
                        btnStatus.Content = "READY";
                        btnStatus.Background = new SolidColorBrush(Color.FromRgb(0, 51, 153));
                        break;
                    case 3:
                        btnStatus.Content = "RUNNING";
                        btnStatus.Background = new SolidColorBrush(Color.FromRgb(102, 204, 0));
                        break;
                }
            }

        }
        #endregion




        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {


        }

        #region "設定Timer"
        //設定Timer
        private void timer_Tick(object sender, EventArgs e)
        {
           
        }


        #endregion


    }
}
