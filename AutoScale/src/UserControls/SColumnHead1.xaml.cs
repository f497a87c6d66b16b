/*
 * Draws a column header cell whose border shape, text, green weighing highlight and text colour
 * come from plain properties set by the host. The Loaded handler applies the style, maps FontColor
 * to a foreground brush and then calls BindData, which writes the text and the background fill.
 * Because the properties raise no change notification, a host that changes uText after load must
 * call BindData again. A host that changes only isWeighing or FontColor can call BindColor, which
 * repaints the fill and foreground but leaves the text alone.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace AutoScale.UserControls
{
    /// <summary>
    /// SColumnHead1.xaml 的互動邏輯
    /// </summary>
    public partial class SColumnHead1 : UserControl
    {
        public SColumnHead1()
        {
            InitializeComponent();
        }




        #region "提供外界設定"

        uc.UserControlStyles _ucStyle;
        /// <summary>
        /// 設定UserControl的Style
        /// </summary>
        public uc.UserControlStyles ucStyle
        {
            set { _ucStyle = value; }
            get { return _ucStyle; }
        }

        string _uText;
        /// <summary>
        /// 設定UserControl的文字
        /// </summary>
        public string uText
        {
            set { _uText = value; }
            get { return _uText; }
        }


        System.Windows.Media.Color _uColor;
        /// <summary>
        /// 設定SColumnHeadUserControl的顏色，打包進入Bucket時會使用
        /// </summary>
        public Color uColor
        {
            set { _uColor = value; }
            get { return _uColor; }
        }


        /// <summary>
        /// When true, BindData and BindColor fill backgroundRec with RGB 0,254,0; when false the
        /// fill is transparent.
        /// </summary>
        bool _isWeighing = false;
        /// <summary>
        /// 打包完成的Single表頭會打上綠色，
        /// </summary>
        public bool isWeighing
        {
            set { _isWeighing = value; }
            get { return _isWeighing; }
        }


        /// <summary>
        /// new CellFontColor() is the enum's zero value, White, so the text is white unless the
        /// host sets another colour.
        /// </summary>
        uc.CellFontColor _fontColor = new uc.CellFontColor();
        /// <summary>
        /// FontColor，打到Barcode轉色為Black
        /// </summary>
        public uc.CellFontColor FontColor
        {
            set { _fontColor = value; }
            get { return _fontColor; }
        }


        #endregion


        /// <summary>
        /// UserControl載入讀取，設定Single表頭的顏色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Styles not listed here, and RightDownCorner with its empty case, keep whatever
            // border thickness, corners and margins bd00 and bd01 already have.
            switch (ucStyle)
            {
                case uc.UserControlStyles.NoCorner:
                    bd00.BorderThickness = new Thickness(0f, 1f, 0f, 0f);
                    bd01.Margin = new Thickness(1f, 2f, 1f, 0f);
                    break;
                case uc.UserControlStyles.RightUpCorner:
                    bd00.BorderThickness = new Thickness(0f, 1f, 2f, 0f);
                    bd01.Margin = new Thickness(1f, 2f, 4f, 0f);
                    break;
                case uc.UserControlStyles.NoCornerCenter:
                    // NoCornerCenter and RightSide both zero the corner radii of both borders;
                    // RightSide differs only in its 2-unit right edge and wider right margin.
                    bd00.BorderThickness = new Thickness(0, 0d, 0d, 0d);
                    bd00.CornerRadius = new CornerRadius(0d, 0d, 0d, 0d);
                    bd01.CornerRadius = new CornerRadius(0d, 0d, 0d, 0d);
                    bd01.Margin = new Thickness(1f, 0f, 1f, 0f);
                    break;



                case uc.UserControlStyles.RightSide:
                    bd00.BorderThickness = new Thickness(0, 0d, 2d, 0d);
                    bd00.CornerRadius = new CornerRadius(0d, 0d, 0d, 0d);
                    bd01.CornerRadius = new CornerRadius(0d, 0d, 0d, 0d);
                    bd01.Margin = new Thickness(1f, 0f, 3f, 0f);
                    break;
          

                case uc.UserControlStyles.RightDownCorner:

                    break;
            }


            // Black has no case here, so it falls to the default and shows white until BindColor,
            // which does map Black, is called.
            switch (FontColor)
            {
                case uc.CellFontColor.White:
                    tb01.Foreground = new SolidColorBrush(Colors.White);
                    break;
                case uc.CellFontColor.Green:
                    tb01.Foreground = new SolidColorBrush(Color.FromRgb(18, 250, 177));
                    break;
                case uc.CellFontColor.Red:
                    tb01.Foreground = new SolidColorBrush(Colors.Red);
                    break;
                default:
                    tb01.Foreground = new SolidColorBrush(Colors.White);
                    break;
            }
          
            // Runs last so the text and weighing fill are in place once the style and colours are
            // set.
            this.BindData();
        }

        #region 顯示Bucket內容
       


        /// <summary>
        /// Public so the host can redraw after changing uText or isWeighing; it does not touch the
        /// foreground colour.
        /// </summary>
        public void BindData()
        {
            tb01.Text = this.uText;
            
     
            backgroundRec.Fill = isWeighing ? new SolidColorBrush(Color.FromRgb(0, 254, 0)) : new SolidColorBrush(Colors.Transparent);
        }
        #endregion



        #region 設定承接的Bucket顏色

        /// <summary>
        /// Repaints the weighing fill and text colour from the current isWeighing and FontColor,
        /// leaving the text unchanged; unlike the Loaded handler it has a Black case.
        /// </summary>
        public void BindColor()
        {

            backgroundRec.Fill = isWeighing ? new SolidColorBrush(Color.FromRgb(0, 254, 0)) : new SolidColorBrush(Colors.Transparent);

            switch (FontColor)
            {
                case uc.CellFontColor.White:
                    tb01.Foreground = new SolidColorBrush(Colors.White);
                    break;
                case uc.CellFontColor.Green:
                    tb01.Foreground = new SolidColorBrush(Color.FromRgb(18, 250, 177));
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
        }

        #endregion


        //添加一個依賴屬性
        public static readonly DependencyProperty StateProperty = DependencyProperty.RegisterAttached("State", typeof(int),typeof(SColumnHead1),new PropertyMetadata(0));
        //添加一个属性
        public int State
        {
            get { return (int)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }



    }//class
}
