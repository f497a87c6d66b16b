/*
 * Column of four cells for one working order, filled from plain text properties. On load it picks
 * corner styles from TbStyle, sets two background colours and a green font, then pushes the texts
 * into the cells. Because the texts are not dependency properties, the owner must call bindData
 * again after changing them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace AutoScale.UserControls
{
    /// <summary>
    /// ucWorkingOrder.xaml 的交互逻辑
    /// </summary>
    public partial class ucWorkingOrder : UserControl
    {
        public ucWorkingOrder()
        {
            InitializeComponent();
        }

        public string R0Text { get; set; }
        public string R1Text { get; set; }
        /// <summary>
        /// Write-only; reaches into CellR1's inner tb01 element and sets its brush directly.
        /// </summary>
        public Color R1Foreground
        {
            set
            {
                CellR1.tb01.Foreground = new SolidColorBrush(value);
            }
        }
        public string R2Text { get; set; }
        public string R3Text { get; set; }
        public uc.UserControlStyles TbStyle { get; set; }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // NoCorner gives every cell square corners; RightSide rounds the top-right of CellR0
            // and the bottom-right of CellR3. Any other value leaves the cells' styles unchanged.
            switch (this.TbStyle)
            {
                case uc.UserControlStyles.NoCorner:
                    CellR0.ucStyle = uc.UserControlStyles.NoCorner;
                    CellR1.ucStyle = uc.UserControlStyles.NoCorner;
                    CellR2.ucStyle = uc.UserControlStyles.NoCorner;
                    CellR3.ucStyle = uc.UserControlStyles.NoCorner;
                    break;
                case uc.UserControlStyles.RightSide:
                    CellR0.ucStyle = uc.UserControlStyles.RightUpCorner;
                    CellR1.ucStyle = uc.UserControlStyles.RightSide;
                    CellR2.ucStyle = uc.UserControlStyles.RightSide;
                    CellR3.ucStyle = uc.UserControlStyles.RightDownCorner;
                    break;
            }

            // RGB 68,77,86 equals the 0x44,0x4d,0x56 used by the head control, so rows 0 and 2
            // match its shading.
            CellR0.uColor = Color.FromRgb(68, 77, 86);
            CellR2.uColor = Color.FromRgb(68, 77, 86);

            CellR0.FontColor = uc.CellFontColor.Green;
            CellR1.FontColor = uc.CellFontColor.Green;
            CellR2.FontColor = uc.CellFontColor.Green;
            CellR3.FontColor = uc.CellFontColor.Green;


            this.bindData();
        }
        /// <summary>
        /// Copies each R*Text into its cell and then calls that cell's BindData, so the text must
        /// be set before BindData runs.
        /// </summary>
        public  void bindData()
        {
            CellR0.uText = R0Text;
            CellR1.uText = R1Text;
            CellR2.uText = R2Text;
            CellR3.uText = R3Text;

            CellR0.BindData();
            CellR1.BindData();
            CellR2.BindData();
            CellR3.BindData();
        }
    }
}
