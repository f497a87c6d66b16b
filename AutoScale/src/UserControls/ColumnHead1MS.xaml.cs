/*
 * Draws a column header cell that picks edge borders and text colour from ucStyle and FontColor
 * when it loads, and also fills bd01 with a solid uColor background. UserControl_Loaded applies
 * the style, then the font colour, then BindData for text and background. BindColor repaints only
 * the background and foreground, so colour changes made after loading can be shown without
 * resetting the text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace AutoScale.UserControls
{
    /// <summary>
    /// ColumnHead1MS.xaml에 대한 상호 작용 논리
    /// </summary>

    public partial class ColumnHead1MS : UserControl
    {
        /// <summary>
        /// State is a dependency property with default 0, so it can be set from XAML, styles or
        /// bindings rather than only from code.
        /// </summary>
        public static readonly DependencyProperty StateProperty = DependencyProperty.RegisterAttached("State", typeof(int), typeof(ColumnHead1MS), new PropertyMetadata(0));
        public int State
        {
            get { return (int)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }

        uc.UserControlStyles _ucStyle = new uc.UserControlStyles();
        public uc.UserControlStyles ucStyle { get { return _ucStyle; } set { _ucStyle = value; } }

        private string utext;
        public string uText { get { return utext; } set { utext = value; } }

        /// <summary>
        /// Until it is set, uColor is default(Color), with all four channels zero including alpha,
        /// so the background brush is fully transparent.
        /// </summary>
        private Color ucolor;
        public Color uColor { get { return ucolor; } set { ucolor = value; } }

        uc.CellFontColor _FontColor = new uc.CellFontColor();
        public uc.CellFontColor FontColor { get { return _FontColor; } set { _FontColor = value; } }

        public ColumnHead1MS()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
           
            // Header styles include up-corner variants that add a top border. For LeftUpCorner,
            // bd00 gets 2 units on the left and top, and bd01 is pushed in to 3 on the left and 4
            // on the top; any style not listed keeps the XAML layout.
            switch (this.ucStyle)
            {
                case uc.UserControlStyles.NoCorner:
                    bd00.BorderThickness = new Thickness(0, 1, 0, 0);
                    bd01.Margin = new Thickness(1, 2, 1, 0);
                    break;
                case uc.UserControlStyles.LeftUpCorner:
                    bd00.BorderThickness = new Thickness(2, 2, 0, 0);
                    bd01.Margin = new Thickness(3, 4, 1, 0);
                    break;
                case uc.UserControlStyles.LeftSide:
                    bd00.BorderThickness = new Thickness(2, 0, 0, 0);
                    bd01.Margin = new Thickness(3, 2, 1, 0);
                    break;
                case uc.UserControlStyles.RightUpCorner:
                    bd00.BorderThickness = new Thickness(0, 2, 2, 0);
                    bd01.Margin = new Thickness(1, 4, 3, 0);
                    break;
                case uc.UserControlStyles.RightSide:
                    bd00.BorderThickness = new Thickness(0, 0, 2, 0);
                    bd01.Margin = new Thickness(1, 2, 3, 0);
                    break;
            }

            switch (this.FontColor)
            {
                case uc.CellFontColor.White:
                    this.tb01.Foreground = new SolidColorBrush(Colors.White);
                    break;
                case uc.CellFontColor.Green:
                    this.tb01.Foreground = new SolidColorBrush(Color.FromRgb(18, 250, 177));
                    break;
                case uc.CellFontColor.Red:
                    this.tb01.Foreground = new SolidColorBrush(Colors.Red);
                    break;
                default:
                    this.tb01.Foreground = new SolidColorBrush(Colors.White);
                    break;
            }
            BindData();
        }

        /// <summary>
        /// Must run after uText or uColor changes; setting those properties alone does not refresh
        /// tb01 or bd01.
        /// </summary>
        public void BindData()
        {
            tb01.Text = uText;

            // A new brush is built on each call, so the background follows the current uColor
            // value.
            bd01.Background = new SolidColorBrush(uColor);
        }

        public void BindColor()
        {
            bd01.Background = new SolidColorBrush(uColor);

            // This switch also maps CellFontColor.Black; in UserControl_Loaded the same value
            // takes the white default.
            switch (this.FontColor)
            {
                case uc.CellFontColor.White:
                    this.tb01.Foreground = new SolidColorBrush(Colors.White);
                    break;
                case uc.CellFontColor.Green:
                    this.tb01.Foreground = new SolidColorBrush(Color.FromRgb(18, 250, 177));
                    break;
                case uc.CellFontColor.Red:
                    this.tb01.Foreground = new SolidColorBrush(Colors.Red);
                    break;
                case uc.CellFontColor.Black:
                    this.tb01.Foreground = new SolidColorBrush(Colors.Black);
                    break;
                default:
                    this.tb01.Foreground = new SolidColorBrush(Colors.White);
                    break;
            }
        }
    }
}
