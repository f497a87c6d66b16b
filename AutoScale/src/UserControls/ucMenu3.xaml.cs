/*
 * Hosts the main menu, which it builds through the UserAuthority API into mRoot. Entries M048 and
 * M049 are hidden when OnLineManualScaleType is 0, then authority and language are applied, and
 * menu clicks are passed on through MenuClickDeleg. It shows the program version with the assembly
 * file's date and the logged-in user. It switches language by merging a resource dictionary and
 * raising ChangeLang.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Reflection;//获取程序集版本
using System.IO;
namespace AutoScale.UserControls
{
    /// <summary>
    /// ucMenu3.xaml 的交互逻辑
    /// </summary>
    public partial class ucMenu3 : UserControl
    {
        public ucMenu3()
        {
            InitializeComponent();
        }
       public void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The menu is built first so that MenuSetLanguage relabels the new mRoot. API calls
            // are skipped in the designer.
            GenerateMenu();

            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                UserAuthority.BLL.B_Api dBApi = new UserAuthority.BLL.B_Api();
                dBApi.MenuSetLanguage(ref mRoot);
            }
            //显示软件版本    
            AppVer.Text = string.Format("v:{0}[{1}]", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), File.GetLastWriteTime(this.GetType().Assembly.Location).ToString("yyyyMMdd"));
            // Falls back to a fixed label when the LoginUser resource is missing. Unlike deleg1,
            // it does not append the nickname.
            string sUser = Application.Current.TryFindResource("LoginUser") != null ? Application.Current.TryFindResource("LoginUser").ToString() : "当前用户";
            LoginUser.Text = sUser;
        }

        public void MenuLoad()
        {
            // Lets the main window rerun the whole load sequence. The handler does not read its
            // null sender and args.
            UserControl_Loaded(null, null);
            //为了通过应用主窗口 调用菜单刷新
        }

        void _deleg1(string[] p)
        { }

        public void GenerateMenu()
        {
            try
            {
                // The current language is copied to the authority module before the menu is built.
                UserAuthority.Common.Mtd.Language = Common.Mtd.Language;
                if (!DesignerProperties.GetIsInDesignMode(this))
                {
                    UserAuthority.BLL.B_Api dBApi = new UserAuthority.BLL.B_Api();
                    dBApi.SetMenuClickDelegentEvent(MenuClickDelegEvent3);
                    if (Common.Mtd.OnLineManualScaleType == 0)
                    {
                        // These entries are added to ArrHideMenu before GenerateMenu is called.
                        dBApi.ArrHideMenu.Add("M048");
                        dBApi.ArrHideMenu.Add("M049");
                    }
                    dBApi.GenerateMenu(ref mRoot);
                    dBApi.SetAuthorityWPFMenu();
                    dBApi.SetFormAuthCheckDelegentEvent(deleg1);
                    dBApi.SetFormAuthInitDelegentEvent(deleg1);
                }
            }
            catch (Exception exc)
            {
                // The full exception text, stack trace included, is shown, and loading continues
                // afterwards.
                MessageBox.Show(exc.ToString());
            }
        }
        void deleg1(string[] p)
        {
            string sUser = Application.Current.TryFindResource("LoginUser") != null ? Application.Current.TryFindResource("LoginUser").ToString() : "当前用户";
            // Joins the resource label and the nickname. For example, "Operator:" and "A" give
            // "Operator:A", and an empty nickname leaves the label alone. The argument is ignored.
            CurrentUser = UserAuthority.Common.Mtd.UserNickName == "" ? sUser : sUser + UserAuthority.Common.Mtd.UserNickName;

        }
        public void _changeLanguage(string pLan)
        {
            Common.Mtd.Language = pLan;
            Application App = Application.Current;
            string LanguagePath = string.Format(@"Resources/Resources.{0}.xaml", pLan);
            // Each call adds another dictionary without removing earlier ones. WPF searches merged
            // dictionaries from the last added, so the newest language wins for shared keys.
            App.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri(LanguagePath, UriKind.RelativeOrAbsolute) });
            // Listeners are told with an empty string, since no menu code applies.
            if (ChangeLang != null) ChangeLang("");

            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                UserAuthority.BLL.B_Api dBApi = new UserAuthority.BLL.B_Api();
                dBApi.MenuSetLanguage(ref mRoot);
                // Relabels the menu and the user label with the new language's resources.
                deleg1(null);
                
            }
        }

        
        public event ParamEventArgs AfterMenuClick;
        public event ParamEventArgs ChangeLang;
        public delegate void ParamEventArgs(string MenuCode);

        public delegate void MenuClickDelegType(string MenuNo, List<UserAuthority.Model.AuthModel> ListAuth);
        /// <summary>
        /// Receives the menu number and authority list from the API, relayed by
        /// MenuClickDelegEvent3.
        /// </summary>
        public event MenuClickDelegType MenuClickDeleg;
        void MenuClickDelegEvent3(string pMenuNo, List<UserAuthority.Model.AuthModel> pListAuth)
        {
            if (MenuClickDeleg != null)
            {
                MenuClickDeleg(pMenuNo, pListAuth);
            }
        }

        private void AppVer_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Pressing and releasing the left Windows key opens the Start menu; a right-click on
            // the version text triggers it.
            AutoScale.Forms.Classes.KeyboardSimulator.KeyboardSend.KeyDown(System.Windows.Forms.Keys.LWin);
            AutoScale.Forms.Classes.KeyboardSimulator.KeyboardSend.KeyUp(System.Windows.Forms.Keys.LWin);
        }

        /// <summary>
        /// Write-only: setting it only updates the user label.
        /// </summary>
        public string CurrentUser
        {
            set
            {
                LoginUser.Text = value;
            }
        }

    }
}
