/*
 * Shows one of two hopper pictures, chosen by the string Img, and applies the choice when the
 * control loads.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace AutoScale.UserControls
{
    /// <summary>
    /// ucBucketPic.xaml 的交互逻辑
    /// </summary>
    public partial class ucBucketPic : UserControl
    {
        public ucBucketPic()
        {
            InitializeComponent();
        }

        private string _img;
        public string Img
        {
            get
            {
                return _img;
            }
            set
            {
                _img = value;
            }
        }

        BitmapImage HelixBucketImageSource = new BitmapImage(new Uri("/AutoScale;component/Images/Helix.png", UriKind.Relative));
        BitmapImage PulleyBucketImageSource = new BitmapImage(new Uri("/AutoScale;component/Images/Pulley.png", UriKind.Relative));
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            bindData();
        }
        /// <summary>
        /// Img "1" picks the helix image; any other value, including null, picks the pulley image.
        /// Call this again if Img changes after loading.
        /// </summary>
        public void bindData()
        {
            img1.Source = Img == "1" ? HelixBucketImageSource : PulleyBucketImageSource;
        }
    }
}
