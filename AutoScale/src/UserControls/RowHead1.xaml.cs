/*
 * Draws a row header whose text, fill colour and border shape are set by the host. The text takes
 * effect at once because the uText setter pushes it into tb01. uColor and ucStyle are read only in
 * the Loaded handler, so they must be set before the control loads or they will not show.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace AutoScale.UserControls
{
    /// <summary>
    /// RowHead1.xaml 的互動邏輯
    /// </summary>
    public partial class RowHead1 : UserControl
    {
        public RowHead1()
        {
            InitializeComponent();
        }


        #region "提供外界設定"

        /// <summary>
        /// Backing value for uColor; it becomes bd01's background brush when the control loads.
        /// </summary>
        private Color _uColor;
        public Color uColor
        {
            set { _uColor = value; }
            get { return _uColor; }
        }


        private uc.UserControlStyles _ucStyle;
        /// <summary>
        /// 設定UserControl的Stlye
        /// </summary>
        public uc.UserControlStyles ucStyle
        {
            set { _ucStyle = value; }
            get { return _ucStyle; }
        }

        /// <summary>
        /// Starts empty so the getter returns an empty string, not null, before any value is
        /// assigned.
        /// </summary>
        string utext = string.Empty;
        /// <summary>
        /// 設定UserControl的文字
        /// </summary>
        public string uText
        {
            set
            {
                // Stored before bindText runs because bindText reads the value back through the
                // getter.
                utext = value;
                bindText();
            }
            get { return utext; }
        }

        #endregion

        /// <summary>
        /// 進入時設定顏色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Only these three styles reshape the borders; any other value keeps the thickness,
            // corners and margins bd00 and bd01 already have.
            switch (this.ucStyle)
            {
                case uc.UserControlStyles.NoCorner:
                    bd00.BorderThickness = new Thickness(2f, 0f, 0f, 0f);
                    bd00.CornerRadius = new CornerRadius(0d, 0d, 0d, 0d);
                    bd01.BorderThickness = new Thickness(0f, 0f, 0f, 2f);
                    bd01.CornerRadius = new CornerRadius(0d, 0d, 0d, 0d);
                    bd01.Margin = new Thickness(3f, 0f, 1f, 0f);
                    break;
                case uc.UserControlStyles.LeftUpCorner:
                    bd00.BorderThickness = new Thickness(2f, 1f, 0f, 0f);
                    bd00.CornerRadius = new CornerRadius(3f, 3f, 0f, 0f);
                    bd01.BorderThickness = new Thickness(0f, 0f, 0f, 2f);
                    bd01.CornerRadius = new CornerRadius(3f, 3f, 0f, 0f);
                    bd01.Margin = new Thickness(3f, 2f, 1f, 0f);
                    break;
                case uc.UserControlStyles.LeftDownCorner:
                    bd00.BorderThickness = new Thickness(2f, 0f, 0f, 2f);
                    bd00.CornerRadius = new CornerRadius(0d, 0d, 3f, 3f);
                    bd01.BorderThickness = new Thickness(0f, 0f, 0f, 0f);
                    bd01.CornerRadius = new CornerRadius(0d, 0d, 3f, 3f);
                    bd01.Margin = new Thickness(3f, 0f, 1f, 4f);
                    break;
            }

            // Applied for every style, including those the switch skips.
            bd01.Background = new SolidColorBrush(uColor);
        }

        /// <summary>
        /// 設定該TextBox的Text
        /// </summary>
        private void bindText()
        {
            tb01.Text = uText;

            // Width resets to 75 on each call so a shorter text shrinks the box again; text longer
            // than four characters widens it to 120, e.g. "Lot" stays at 75 and "Scale" (5
            // characters) gets 120.
            tb01.Width = 75;
            
            if (tb01.Text.Length > 4)
            {
                tb01.Width = 120;
            }
           
        }
    }



}
