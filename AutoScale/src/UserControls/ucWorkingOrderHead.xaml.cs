/*
 * Header column matching ucWorkingOrder, with four cells labelled from application resources. On
 * load it sets each label, an alternating background (0x444d56 and 0x2b343d) and corner styles
 * that round the left-top and left-bottom ends. BindResource later reloads only the label texts.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace AutoScale.UserControls
{
    /// <summary>
    /// ucWorkingOrderHead.xaml 的交互逻辑
    /// </summary>
    public partial class ucWorkingOrderHead : UserControl
    {
        public ucWorkingOrderHead()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            
            // FindResource throws if the key is not found in the application's resources, so all
            // four keys must be defined before the control loads.
            RH0.uText = Application.Current.FindResource("WorkOrder").ToString();
            RH0.uColor = Color.FromRgb(0x44, 0x4d, 0x56);
            RH0.ucStyle = uc.UserControlStyles.LeftUpCorner;

            RH1.uText = Application.Current.FindResource("ExecutingBatch").ToString();
            RH1.uColor = Color.FromRgb(0x2b, 0x34, 0x3d);
            RH1.ucStyle = uc.UserControlStyles.NoCorner;

            RH2.uText = Application.Current.FindResource("SettingTotalValue").ToString();
            RH2.uColor = Color.FromRgb(0x44, 0x4d, 0x56);
            RH2.ucStyle = uc.UserControlStyles.NoCorner;

            RH3.uText = Application.Current.FindResource("ActualTotalValue").ToString();
            RH3.uColor = Color.FromRgb(0x2b, 0x34, 0x3d);
            RH3.ucStyle = uc.UserControlStyles.LeftDownCorner;
        }

        /// <summary>
        /// Reloads the four labels from the application's current resources without touching
        /// colours or corner styles, so it can be called again after those resources change.
        /// </summary>
        public  void BindResource()
        {
            RH0.uText = Application.Current.FindResource("WorkOrder").ToString();

            RH1.uText = Application.Current.FindResource("ExecutingBatch").ToString();

            RH2.uText = Application.Current.FindResource("SettingTotalValue").ToString();

            RH3.uText = Application.Current.FindResource("ActualTotalValue").ToString();
        }
    }
}
