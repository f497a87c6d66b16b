/*
 * Shows an on/off lamp image and a text label, each driven by a dependency property whose change
 * callback updates the child element directly.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace AutoScale.UserControls
{
    /// <summary>
    /// ucManualScalePCLight.xaml 的交互逻辑
    /// </summary>
    public partial class ucManualScalePCLight : UserControl
    {
        public ucManualScalePCLight()
        {
            InitializeComponent();
        }

        public static readonly DependencyProperty OnLineProperty =
           DependencyProperty.Register("OnLine", typeof(bool), typeof(ucManualScalePCLight),
           new PropertyMetadata(false, new PropertyChangedCallback(OnLineChanged)));

        /// <summary>
        /// Runs only when OnLine changes, so nothing is set while it stays at its default false.
        /// True loads ManualButton4 and false loads ManualButton3, with a new BitmapImage created
        /// on each change.
        /// </summary>
        private static void OnLineChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ucManualScalePCLight p = d as ucManualScalePCLight;
            p.imgOnline.Source = (bool)e.NewValue ? new BitmapImage(new Uri("../Images/ManualButton4.png", UriKind.Relative)) : new BitmapImage(new Uri("../Images/ManualButton3.png", UriKind.Relative));
        }

        public bool OnLine
        {
            get { return (bool)GetValue(OnLineProperty); }
            set { SetValue(OnLineProperty, value); }
        }


        public static readonly DependencyProperty StateContentProperty =
        DependencyProperty.Register("StateContent", typeof(string), typeof(ucManualScalePCLight),
        new PropertyMetadata("", new PropertyChangedCallback(StateContentChanged)));

        /// <summary>
        /// Copies the text into txtContent. The default empty string never triggers this, so the
        /// label keeps its XAML text until a different value is set.
        /// </summary>
        private static void StateContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ucManualScalePCLight p = d as ucManualScalePCLight;
            p.txtContent.Text = e.NewValue.ToString();
        }

        public string StateContent
        {
            get { return (string)GetValue(StateContentProperty); }
            set { SetValue(StateContentProperty, value); }
        }
    }
}
