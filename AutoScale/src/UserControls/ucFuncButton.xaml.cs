using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace AutoScale.UserControls
{
    /// <summary>
    /// Function buttons of the line screens: skip order ("WO_Switch"), end order ("WO_Ending"),
    /// reset and auto/manual. The DataContext holds the line's auto/manual state (Auto of the line
    /// windows' MachineNotify / MachineParametersNotify, AutoModel of the stations' AutoNotify); the
    /// auto/manual button shows it.
    /// </summary>
    public partial class ucFuncButton : UserControl
    {
        public delegate void ClickResetHandler();
        public delegate void AutoManualModeHandler();
        public delegate void FuntionButtonClickHandler(object obj);
        public event ClickResetHandler ClickReset;
        public event AutoManualModeHandler AutoManualMode;
        public event FuntionButtonClickHandler FuntionButtonClick;

        BitmapImage AutoImageSource = new BitmapImage(new Uri("/AutoScale;component/Images/ManualButton4.png", UriKind.Relative));
        BitmapImage ManualImageSource = new BitmapImage(new Uri("/AutoScale;component/Images/ManualButton3.png", UriKind.Relative));

        public ucFuncButton()
        {
            InitializeComponent();
            DataContextChanged += (s, e) =>
            {
                INotifyPropertyChanged n = e.NewValue as INotifyPropertyChanged;
                if (n != null) n.PropertyChanged += (o, a) => Dispatcher.BeginInvoke(new Action(ShowAutoManual));
                SetButtonStatus();
            };
        }

        /// <summary>
        /// Enables the auto/manual button while a user is logged in and shows the state; the line
        /// windows then apply the user's AM right to it.
        /// </summary>
        public void SetButtonStatus()
        {
            ImgAM.IsEnabled = !string.IsNullOrEmpty(UserAuthority.Common.Mtd.UserNo);
            ShowAutoManual();
        }

        /// <summary>
        /// Shows the auto/manual state of the DataContext on each of its changes; the button's
        /// enabling stays as the rights left it.
        /// </summary>
        private void ShowAutoManual()
        {
            object dc = DataContext;
            System.Reflection.PropertyInfo pi = dc == null ? null : dc.GetType().GetProperty("Auto") ?? dc.GetType().GetProperty("AutoModel");
            if (pi != null)
                imgAMState.Source = (bool)pi.GetValue(dc, null) ? AutoImageSource : ManualImageSource;
        }

        private void Function_Click(object sender, RoutedEventArgs e)
        {
            if (FuntionButtonClick != null) FuntionButtonClick(((Button)sender).Tag);
        }

        private void ImgReset_Click(object sender, RoutedEventArgs e)
        {
            if (ClickReset != null) ClickReset();
        }

        private void ImgAM_Click(object sender, RoutedEventArgs e)
        {
            if (AutoManualMode != null) AutoManualMode();
        }
    }
}
