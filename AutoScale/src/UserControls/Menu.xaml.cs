/*
 * Menu panel whose text items each open a modal settings window and whose exit image ends the
 * application. When the mouse enters or leaves the layout body, the host is told through
 * MenuMouseEnter and MenuMouseLeave, each raised with the menu itself as the argument.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Common;
using AutoScale.Forms;

namespace AutoScale.UserControls
{
    /// <summary>
    /// Menu.xaml 的交互逻辑
    /// </summary>
    public partial class Menu : UserControl
    {
        public delegate void MenuMouseEventArgs(object obj);
        public event MenuMouseEventArgs MenuMouseEnter;
        public event MenuMouseEventArgs MenuMouseLeave;

        public Menu()
        {
            InitializeComponent();
        }

        private void tbPNandBuket_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Each click builds a new window, and ShowDialog blocks until that window closes.
            frm_MaterialAndBucket frm = new frm_MaterialAndBucket();
            frm.ShowDialog();
        }

        private void tbFormula_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            frm_Formula frm = new frm_Formula();
            frm.ShowDialog();
        }

        private void tbSysParaConf_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            frm_SystemConfig frm = new frm_SystemConfig();
            frm.ShowDialog();
        }

        private void LayoutBody_MouseLeave(object sender, MouseEventArgs e)
        {
            // With no subscribers, the event is null and nothing is raised.
            if (MenuMouseLeave != null)
            {
                MenuMouseLeave(this);
            }
        }

        private void LayoutBody_MouseEnter(object sender, MouseEventArgs e)
        {
            if (MenuMouseEnter != null)
            {
                MenuMouseEnter(this);
            }
        }

        private void ImgExit_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Shuts down the whole application, not just the window that holds the menu.
            App.Current.Shutdown();
        }
    }
}
