/*
 * Turns clicks on four buttons into a FunctionType and raises FuntionButtonClick. It also mirrors
 * the DataContext's AutoModel flag on the auto/manual image. Any property change from a
 * DataContext that reports changes refreshes the buttons, whichever property changed.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace AutoScale.UserControls
{
    /// <summary>
    /// Function buttons of the micro-scale + manual-scale screens (AotoManualScale, FT0CT0MT0):
    /// every button raises FuntionButtonClick with its FunctionType.
    /// </summary>
    public partial class ucFuncButton2 : UserControl
    {
        public enum FunctionType
        {
            AM,
            RESET,
            SWITCH,
            END
        }

        public delegate void FuntionButtonClickHandler(object obj);
        public event FuntionButtonClickHandler FuntionButtonClick;

        BitmapImage AutoImageSource = new BitmapImage(new Uri("/AutoScale;component/Images/ManualButton4.png", UriKind.Relative));
        BitmapImage ManualImageSource = new BitmapImage(new Uri("/AutoScale;component/Images/ManualButton3.png", UriKind.Relative));

        public ucFuncButton2()
        {
            InitializeComponent();
            DataContextChanged += (s, e) =>
            {
                INotifyPropertyChanged n = e.NewValue as INotifyPropertyChanged;
                // Queued through the Dispatcher, so change notifications raised on another thread
                // still update the image on the UI thread.
                if (n != null) n.PropertyChanged += (o, a) => Dispatcher.BeginInvoke(new Action(SetButtonStatus));
                SetButtonStatus();
            };
        }

        /// <summary>
        /// Shows the auto/manual state (AutoModel) of the DataContext; the auto/manual button works
        /// only while a user is logged in.
        /// </summary>
        public void SetButtonStatus()
        {
            // Re-evaluated only when SetButtonStatus runs, so a login alone does not enable the
            // button until the next refresh.
            ImgAM.IsEnabled = !string.IsNullOrEmpty(UserAuthority.Common.Mtd.UserNo);
            object dc = DataContext;
            // A DataContext without AutoModel leaves the image as it is; if AutoModel exists it
            // must be a bool, or the cast throws.
            System.Reflection.PropertyInfo pi = dc == null ? null : dc.GetType().GetProperty("AutoModel");
            if (pi != null)
                imgAMState.Source = (bool)pi.GetValue(dc, null) ? AutoImageSource : ManualImageSource;
        }

        private void Function_Click(object sender, RoutedEventArgs e)
        {
            // With no subscriber a click does nothing.
            if (FuntionButtonClick == null) return;
            if (sender == ImgAM) FuntionButtonClick(FunctionType.AM);
            else if (sender == ImgReset) FuntionButtonClick(FunctionType.RESET);
            else if (sender == ImgChaDan) FuntionButtonClick(FunctionType.SWITCH);
            else FuntionButtonClick(FunctionType.END);
        }
    }
}
