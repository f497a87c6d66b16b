/*
 * Code-behind for one schedule row control. The caller sets a layout style, a status colour and
 * four caption strings; when the control loads, it reshapes six borders and then fills four text
 * blocks. The values sit in plain fields behind CLR properties, not dependency properties. They
 * are read only when UserControl_Loaded runs or BindData is called directly, so a later change
 * shows only after BindData is called again, and a style change takes effect only if Loaded fires
 * again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using static AutoScale.UserControls.uc;

namespace AutoScale.UserControls
{
    /// <summary>
    /// ucWoSchedule.xaml 的交互逻辑
    /// </summary>
    public partial class ucWoSchedule : UserControl
    {
        /// <summary>
        /// Selects the border layout and is read only in UserControl_Loaded.
        /// </summary>
        private UserControlStyles tbStyle;
        /// <summary>
        /// Selects the foreground brush in BindData.
        /// </summary>
        private WoScheduleColor tbColor;
        /// <summary>
        /// Caption strings that BindData copies into the text blocks; see BindData for which block
        /// each one fills.
        /// </summary>
        private string c0Text;
        private string c1Text;
        private string c2Text;
        private string c3Text;

        public ucWoSchedule()
        {
            InitializeComponent();         
        }
       
        #region  Properties
        /// <summary>
        /// These properties raise no change notification, so set them before the control is loaded
        /// or call BindData after a change.
        /// </summary>
        public UserControlStyles TbStyle
        {
            get { return tbStyle; }
            set { tbStyle = value; }
        }

        public WoScheduleColor TbColor
        {
            get { return tbColor; }
            set { tbColor = value; }
        }

        public string C0Text
        {
            get { return c0Text; }
            set { c0Text = value; }
        }

        public string C1Text
        {
            get { return c1Text; }
            set { c1Text = value; }
        }

        public string C2Text
        {
            get { return c2Text; }
            set { c2Text = value; }
        }

        public string C3Text
        {
            get { return c3Text; }
            set { c3Text = value; }
        }
        #endregion

        /// <summary>
        /// Applies the border layout for TbStyle and then binds colours and text, so both the style
        /// and the data must be set before the control enters the visual tree.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            switch (TbStyle)
            {
                #region UserControlStyles.UpSide:
                // UpSide is also the fallback for any TbStyle value not listed. It draws a 2-pixel
                // left edge on bd001, a right edge on bd003 and bottom edges on the inner borders
                // bd011, bd022 and bd013, all with square corners; the 3-pixel side margins on
                // bd011 and bd013 keep the inner borders inside the outer edges.
                case UserControlStyles.UpSide:
                default:
                    //ucWoSchedule Style Set
                    //Border 001
                    this.bd001.BorderThickness = new Thickness(2, 0, 0, 0);
                    this.bd001.CornerRadius = new CornerRadius(0, 0, 0, 0);
                    //Border 011
                    this.bd011.BorderThickness = new Thickness(0, 0, 0, 2);
                    this.bd011.CornerRadius = new CornerRadius(0, 0, 0, 0);
                    this.bd011.Margin = new Thickness(3, 0, 0, 0);
                    //Border 002
                    this.bd002.BorderThickness = new Thickness(0, 0, 0, 0);
                    this.bd002.CornerRadius = new CornerRadius(0, 0, 0, 0);
                    //Border 012
                    this.bd012.BorderThickness = new Thickness(0, 0, 0, 0);
                    this.bd012.CornerRadius = new CornerRadius(0, 0, 0, 0);
                    this.bd012.Margin = new Thickness(1, 0, 0, 0);
                    //Border 022
                    this.bd022.BorderThickness = new Thickness(0, 0, 0, 2);
                    this.bd022.CornerRadius = new CornerRadius(0, 0, 0, 0);
                    this.bd022.Margin = new Thickness(1, 0, 0, 0);
                    //Border 003
                    this.bd003.BorderThickness = new Thickness(0, 0, 2, 0);
                    this.bd003.CornerRadius = new CornerRadius(0, 0, 0, 0);
                    //Border 013
                    this.bd013.BorderThickness = new Thickness(0, 0, 0, 2);
                    this.bd013.CornerRadius = new CornerRadius(0, 0, 0, 0);
                    this.bd013.Margin = new Thickness(1, 0, 3, 0);

                    break;
                #endregion


                #region UserControlStyles.DownSide:
                // DownSide closes the shape from below. The outer borders bd001 and bd003 gain
                // bottom edges with 3-pixel rounded outer corners, and bd002 gets a bottom edge.
                // The inner borders drop their bottom lines and take a 3-pixel bottom margin so
                // they sit inside that outline.
                case UserControlStyles.DownSide:
                    //ucWoSchedule Style Set
                    //Border 001
                    this.bd001.BorderThickness = new Thickness(2, 0, 0, 2);
                    this.bd001.CornerRadius = new CornerRadius(0, 0, 0, 3);
                    //Border 011
                    this.bd011.BorderThickness = new Thickness(0, 0, 0, 0);
                    this.bd011.CornerRadius = new CornerRadius(0, 0, 0, 3);
                    this.bd011.Margin = new Thickness(3, 0, 0, 3);
                    //Border 002
                    this.bd002.BorderThickness = new Thickness(0, 0, 0, 2);
                    this.bd002.CornerRadius = new CornerRadius(0, 0, 0, 0);
                    //Border 012
                    this.bd012.BorderThickness = new Thickness(0, 0, 0, 0);
                    this.bd012.CornerRadius = new CornerRadius(0, 0, 0, 0);
                    this.bd012.Margin = new Thickness(1, 0, 0, 0);
                    //Border 022
                    this.bd022.BorderThickness = new Thickness(0, 0, 0, 0);
                    this.bd022.CornerRadius = new CornerRadius(0, 0, 0, 0);
                    this.bd022.Margin = new Thickness(1, 0, 0, 3);
                    //Border 003
                    this.bd003.BorderThickness = new Thickness(0, 0, 2, 2);
                    this.bd003.CornerRadius = new CornerRadius(0, 0, 3, 0);
                    //Border 013
                    this.bd013.BorderThickness = new Thickness(0, 0, 0, 0);
                    this.bd013.CornerRadius = new CornerRadius(0, 0, 3, 0);
                    this.bd013.Margin = new Thickness(1, 0, 3, 3);
                    break;
                    #endregion
            }

            // Runs after the layout so that text and colour are applied on every load.
            BindData();
        }

        //DataBind
        public void BindData()
        {
            #region TbColor
            // Finished paints white, Running green and Waiting orange; any other TbColor value
            // matches no case and leaves the foregrounds as they were, from XAML or an earlier
            // call.
            switch (this.TbColor)
            { 
                #region "WoScheduleColor.Finished"
                case WoScheduleColor.Finished:
                    this.tb01.Foreground = new SolidColorBrush(Colors.White);
                    this.tb02.Foreground = new SolidColorBrush(Colors.White);
                    this.tb12.Foreground = new SolidColorBrush(Colors.White);
                    this.tb03.Foreground = new SolidColorBrush(Colors.White);
                    break;
                #endregion

                #region "WoScheduleColor.Running"
                case WoScheduleColor.Running:
                    this.tb01.Foreground = new SolidColorBrush(Color.FromRgb(18, 250, 177));
                    this.tb02.Foreground = new SolidColorBrush(Color.FromRgb(18, 250, 177));
                    this.tb12.Foreground = new SolidColorBrush(Color.FromRgb(18, 250, 177));
                    this.tb03.Foreground = new SolidColorBrush(Color.FromRgb(18, 250, 177));
                    break;

                #endregion

                #region WoScheduleColor.Waiting
                case WoScheduleColor.Waiting:
                    this.tb01.Foreground = new SolidColorBrush(Color.FromRgb(230, 146, 4));
                    this.tb02.Foreground = new SolidColorBrush(Color.FromRgb(230, 146, 4));
                    this.tb12.Foreground = new SolidColorBrush(Color.FromRgb(230, 146, 4));
                    this.tb03.Foreground = new SolidColorBrush(Color.FromRgb(230, 146, 4));
                    break;
                    #endregion
            }

            // Captions map as C0Text to tb01, C1Text to tb02, C3Text to tb12 and C2Text to tb03,
            // so the tb numbering and the C numbering do not line up one to one.
            this.tb01.Text = C0Text;
            this.tb02.Text = C1Text;
            this.tb12.Text = C3Text;
            this.tb03.Text = C2Text;
            #endregion
        }

        
    }


}
