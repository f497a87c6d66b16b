/*
 * Header cell that shows text on a host-chosen background and carries an integer State as a
 * dependency property. UserControl_Loaded applies ucStyle to the borders, sets the text brush from
 * FontColor, then calls BindData for the text and background. After load, the host can change
 * uColor or FontColor and call BindColor to recolour the header without touching the text, or call
 * BindData to refresh the text and background together.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Common;

namespace AutoScale.UserControls
{
    public partial class ColumnHead1 : UserControl
    {
        #region Properties
        /// <summary>
        /// Registered with RegisterAttached under ColumnHead1, but read and written through the
        /// instance wrapper below, with a default of 0. Because it is a dependency property, it can
        /// be a binding or style target, unlike the plain auto-properties beside it.
        /// </summary>
        public static readonly DependencyProperty StateProperty =
          DependencyProperty.RegisterAttached("State", typeof(int), typeof(ColumnHead1), new PropertyMetadata(0));

        public int State
        {
            get
            {
                return (int)GetValue(StateProperty);
            }
            set
            {
                SetValue(StateProperty, value);
            }
        }
        public uc.UserControlStyles ucStyle { get; set; }

        public string uText { get; set; }
        public Color uColor { get; set; }
        public uc.CellFontColor FontColor { get; set; }


        #endregion

        public ColumnHead1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// NoCorner and RightUpCorner draw a 1-unit top border and push the inner border down by 2.
        /// RightUpCorner adds a 2-unit right edge with a right margin of 4. NoCornerCenter and
        /// RightSide drop the top line and square every corner. RightDownCorner and any unlisted
        /// style keep the markup's values.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            switch (ucStyle)
            {
                case uc.UserControlStyles.NoCorner:
                    bd00.BorderThickness = new Thickness(0, 1, 0, 0);
                    bd01.Margin = new Thickness(1, 2, 1, 0);
                    break;
                case uc.UserControlStyles.RightUpCorner:
                    bd00.BorderThickness = new Thickness(0, 1, 2, 0);
                    bd01.Margin = new Thickness(1, 2, 4, 0);
                    break;
                case uc.UserControlStyles.NoCornerCenter:
                    bd00.BorderThickness = new Thickness(0, 0, 0, 0);
                    bd00.CornerRadius = new CornerRadius(0, 0, 0, 0);
                    bd01.CornerRadius = new CornerRadius(0, 0, 0, 0);
                    bd01.Margin = new Thickness(1, 0, 1, 0);
                    break;
                case uc.UserControlStyles.RightSide:
                    bd00.BorderThickness = new Thickness(0, 0, 2, 0);
                    bd00.CornerRadius = new CornerRadius(0, 0, 0, 0);
                    bd01.CornerRadius = new CornerRadius(0, 0, 0, 0);
                    bd01.Margin = new Thickness(1, 0, 3, 0);
                    break;
                case uc.UserControlStyles.RightDownCorner:
                    break;
            }
            #region 字体颜色
            // Black is not listed here, so a FontColor of Black shows white at load until
            // BindColor runs.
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

        /// <summary>
        /// Builds a new background brush from uColor on each call, so calling this after load
        /// refreshes both the text and the colour.
        /// </summary>
        public void BindData()
        {
            tb01.Text = uText;
            bd01.Background = new SolidColorBrush(uColor);
        }

        /// <summary>
        /// Reapplies the background and text brush from the current uColor and FontColor. It leaves
        /// the text and the border layout unchanged.
        /// </summary>
        public void BindColor()
        {
            bd01.Background = new SolidColorBrush(uColor);
            #region 字体颜色
            // Uses the same mapping as at load, plus Black; any unlisted value falls back to
            // white.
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
                case uc.CellFontColor.Black:
                    tb01.Foreground = new SolidColorBrush(Colors.Black);
                    break;
                default:
                    tb01.Foreground = new SolidColorBrush(Colors.White);
                    break;
            }
            #endregion
        }
    }
}
