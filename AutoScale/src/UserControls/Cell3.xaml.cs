/*
 * Shows one text value in a bordered cell with a host-chosen fill colour, styled once when the
 * control loads. The host sets ucStyle, FontColor, uColor and uText beforehand. UserControl_Loaded
 * then applies the border layout, text brush and background, and calls BindData to copy the text
 * in.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Common;

namespace AutoScale.UserControls
{
    public partial class Cell3 : UserControl
    {
        #region Properties
        public uc.UserControlStyles ucStyle { get; set; }

        private string utext = string.Empty;
        public string uText
        {
            get { return utext; }
            set { utext = value; }
        }
        public Color uColor { get; set; }
        public uc.CellFontColor FontColor { get; set; }
        #endregion


        public Cell3()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // RightSide gives a 2-unit right border and an inner right margin of 3 instead of 1.
            // Styles other than NoCorner and RightSide keep the markup's values.
            switch (ucStyle)
            {
                case uc.UserControlStyles.NoCorner:
                    bd00.BorderThickness = new Thickness(0, 0, 0, 0);
                    bd01.Margin = new Thickness(1, 0, 1, 0);
                    break;
                case uc.UserControlStyles.RightSide:
                    bd00.BorderThickness = new Thickness(0, 0, 2, 0);
                    bd01.Margin = new Thickness(1, 0, 3, 0);
                    break;
            }
            #region 字体颜色
            switch (FontColor)
            {
                case uc.CellFontColor.White:
                    tb01.Foreground = new SolidColorBrush(Colors.White);
                    break;
                case uc.CellFontColor.Green:
                    tb01.Foreground = new SolidColorBrush(Color.FromRgb(0x12, 0xFA, 0xB1));
                    break;
                case uc.CellFontColor.Red:
                    tb01.Foreground = new SolidColorBrush(Colors.Red);
                    break;
                default:
                    tb01.Foreground = new SolidColorBrush(Colors.White);
                    break;
            }
            #endregion

            // The background is painted only here, at load; BindData refreshes the text but not
            // this colour, so a later change to uColor does not show.
            bd01.Background = new SolidColorBrush(uColor);

            this.BindData();
        }

        public void BindData()
        {
            tb01.Text = uText;
        }
    }
}
