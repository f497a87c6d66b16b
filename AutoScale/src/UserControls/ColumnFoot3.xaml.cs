/*
 * Bottom-row cell that shows one text value, styled once when the control loads. The host sets
 * ucStyle, FontColor and uText beforehand. UserControl_Loaded applies the border layout and the
 * text brush, then calls BindData to copy the text in, so a later text change needs another
 * BindData call.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Common;

namespace AutoScale.UserControls
{
    public partial class ColumnFoot3 : UserControl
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


        public ColumnFoot3()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Both handled styles draw a 2-unit bottom border and raise the inner bottom margin to
            // 4. RightDownCorner also adds a 2-unit right edge and widens the right margin from 1
            // to 3. Other styles keep the markup's values.
            switch (ucStyle)
            {
                case uc.UserControlStyles.NoCorner:
                    bd00.BorderThickness = new Thickness(0, 0, 0, 2);
                    bd01.Margin = new Thickness(1, 0, 1, 4);
                    break;
                case uc.UserControlStyles.RightDownCorner:
                    bd00.BorderThickness = new Thickness(0, 0, 2, 2);
                    bd01.Margin = new Thickness(1, 0, 3, 4);
                    break;
            }
            #region 字体颜色
            // An unlisted FontColor falls back to white.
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
            tb01.Text = uText;
        }
    }
}
