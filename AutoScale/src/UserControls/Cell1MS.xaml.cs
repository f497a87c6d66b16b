/*
 * Shows one text cell whose edge borders and text colour are picked from two enum properties,
 * ucStyle and FontColor, which callers set before the control loads. UserControl_Loaded applies
 * both, then calls BindData to copy uText into tb01. BindData is public, so later uText changes
 * can be pushed into tb01 without reloading.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace AutoScale.UserControls
{
    /// <summary>
    /// Cell1MS.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Cell1MS : UserControl
    {
        /// <summary>
        /// new on an enum yields its zero member, so ucStyle starts at whatever UserControlStyles
        /// value is zero.
        /// </summary>
        uc.UserControlStyles _ucStyle = new uc.UserControlStyles();
        public uc.UserControlStyles ucStyle { get { return _ucStyle; } set { _ucStyle = value; } }

       private string utext = string.Empty;
       public string uText { get { return utext; } set { utext = value; } }

        uc.CellFontColor _FontColor = new uc.CellFontColor();
        public uc.CellFontColor FontColor { get { return _FontColor; } set { _FontColor = value; } }
              
        public Cell1MS()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Only the listed styles change the XAML layout; any other value keeps it. For
            // LeftSide, bd00 gets a 2-unit left border and bd01 a left margin of 3, which leaves 1
            // unit between them.
            switch (this.ucStyle)
            {
                case uc.UserControlStyles.NoCorner:
                    bd00.BorderThickness = new Thickness(0, 0, 0, 0);
                    bd01.Margin = new Thickness(0, 1, 0, 1);
                    break;
                case uc.UserControlStyles.LeftSide:
                    bd00.BorderThickness = new Thickness(2, 0, 0, 0);
                    bd01.Margin = new Thickness(3, 1, 1, 1);
                    break;
                case uc.UserControlStyles.RightSide:
                    bd00.BorderThickness = new Thickness(0, 0, 2, 0);
                    bd01.Margin = new Thickness(1, 1, 3, 1);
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
                // Any value not listed, including enum numbers with no name, falls back to white.
                default:
                    this.tb01.Foreground = new SolidColorBrush(Colors.White);
                    break;
            }
          
            BindData();
        }
      
        public void BindData()
        {            
            this.tb01.Text = this.uText;        
        }
        //--------------------------------------------------------
       
    }
}
