using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace AutoScale.UserControls
{
    /// <summary>
    /// Row labels in front of the ucRealTimeWeighing cells: live value, set value.
    /// </summary>
    public partial class ucRealTimeWeighingHead : UserControl
    {
        public ucRealTimeWeighingHead()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            RH0.uColor = Color.FromRgb(0x44, 0x4d, 0x56);
            RH0.ucStyle = uc.UserControlStyles.LeftUpCorner;
            RH1.uColor = Color.FromRgb(0x2b, 0x34, 0x3d);
            RH1.ucStyle = uc.UserControlStyles.LeftDownCorner;
            BindResource();
        }

        /// <summary>
        /// Call after swapping the resource dictionary to refresh the labels.
        /// </summary>
        public void BindResource()
        {
            RH0.uText = Application.Current.FindResource("RealTimeValue").ToString();
            RH1.uText = Application.Current.FindResource("SettingValue").ToString();
        }
    }
}
