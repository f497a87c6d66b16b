/*
 * Shows a single cell whose text is a dependency property, so it can be set by data binding. Its
 * text colour is picked once, when the control loads.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace AutoScale.UserControls
{
    /// <summary>
    /// SingleCell1.xaml 的互動邏輯
    /// </summary>
    public partial class SingleCell1 : UserControl
    {
        public SingleCell1()
        {
            InitializeComponent();
        }


        //添加一个依赖属性
        public static readonly DependencyProperty xuText = DependencyProperty.Register("uText", typeof(string), typeof(SingleCell1));

        //添加一个属性
        public string uText
        {
            get { return (string)GetValue(xuText); }
            set { SetValue(xuText, value); }
        }


        string utext = string.Empty;


        /// <summary>
        /// Defaults to White, the enum's zero value; it is read only in the Loaded handler, so
        /// later changes do not recolour the text.
        /// </summary>
        uc.CellFontColor _fontColor = new uc.CellFontColor();
        /// <summary>
        /// 設定文字顏色，目前剛出Bucket時會使用到，
        /// </summary>
        public uc.CellFontColor FontColor
        {
            set { _fontColor = value; }
            get { return _fontColor; }
        }


        /// <summary>
        /// 任務盒載入後
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

            // Black has no case and falls to the default white brush; Green maps to RGB
            // 18,250,177.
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
                
        }
    }//class
}
