/*
 * Shows one text value in a bordered cell, styled once when the control loads. The host sets
 * ucStyle, FontColor and uText beforehand. UserControl_Loaded reads them, adjusts the two borders
 * and the text brush, then calls BindData to copy the text in. A later change to uText appears
 * only after another BindData call.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Common;

namespace AutoScale.UserControls
{
    public partial class Cell1 : UserControl
    {
        #region Properties
        public uc.UserControlStyles ucStyle { get; set; }

        private string utext = string.Empty;
        public string uText
        {
            get { return utext; }
            set { utext = value; }
        }
        public uc.CellFontColor FontColor { get; set; }
        #endregion


        public Cell1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Thickness values run left, top, right, bottom, so RightSide adds a 2-unit right edge and
        /// widens the inner right margin from 1 to 3. Any style other than NoCorner and RightSide
        /// leaves the borders as the markup declares them.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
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
            // An unlisted FontColor falls back to white, the same result as White.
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

            this.BindData();
        }

        public void BindData()
        {
            tb01.Text = uText ;
        }
    }
}
