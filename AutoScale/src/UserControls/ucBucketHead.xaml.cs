using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using static AutoScale.UserControls.uc;

namespace AutoScale.UserControls
{
    /// <summary>
    /// Row labels in front of a row of ucBucket tiles: bucket no., material, (picture), stock.
    /// TbStyle LeftUpCorner or LeftDownCorner rounds the head of the upper or lower bucket row.
    /// </summary>
    public partial class ucBucketHead : UserControl
    {
        public ucBucketHead()
        {
            InitializeComponent();
        }

        public UserControlStyles TbStyle { get; set; }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            RH0.uColor = Color.FromRgb(0x44, 0x4d, 0x56);
            RH1.uColor = Color.FromRgb(0x2b, 0x34, 0x3d);
            RH2.uColor = Color.FromRgb(0x44, 0x4d, 0x56);
            RH3.uColor = Color.FromRgb(0x2b, 0x34, 0x3d);
            RH0.ucStyle = TbStyle == UserControlStyles.LeftDownCorner ? UserControlStyles.NoCorner : UserControlStyles.LeftUpCorner;
            RH1.ucStyle = UserControlStyles.NoCorner;
            RH2.ucStyle = UserControlStyles.NoCorner;
            RH3.ucStyle = TbStyle == UserControlStyles.LeftUpCorner ? UserControlStyles.NoCorner : UserControlStyles.LeftDownCorner;
            BindResource();
        }

        /// <summary>
        /// Call after swapping the resource dictionary to refresh the labels.
        /// </summary>
        public void BindResource()
        {
            RH0.uText = Application.Current.FindResource("TankNo").ToString();
            RH1.uText = Application.Current.FindResource("MaterialCode").ToString();
            RH3.uText = Application.Current.FindResource("MaterialStorage").ToString();
        }
    }
}
