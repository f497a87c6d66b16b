/*
 * Header control that only initialises its XAML and keeps three caption strings in plain fields;
 * the properties raise no change notification, and the Loaded handler does nothing with them.
 */
using System.Windows;
using System.Windows.Controls;

namespace AutoScale.UserControls
{
    /// <summary>
    /// ucWoScheduleHead.xaml 的交互逻辑
    /// </summary>
    public partial class ucWoScheduleHead : UserControl
    {
        private string c0Text;
        private string c1Text;
        private string c2Text;

        public ucWoScheduleHead()
        {
            InitializeComponent();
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

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
