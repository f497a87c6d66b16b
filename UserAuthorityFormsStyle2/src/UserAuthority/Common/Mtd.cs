using System;
using System.Collections;
using System.Data;
using System.IO;

namespace UserAuthority.Common
{
    /// <summary>
    /// 权限模块的公共设置与当前登录信息
    /// </summary>
    public class Mtd
    {
        #region 当前登录用户(未登录时为空字符串)
        public static string UserNo = "";
        public static string UserName = "";
        public static string UserNickName = "";
        /// <summary>
        /// 登录用户在t_SYS_User中的角色
        /// </summary>
        public static string UserGroupNo = "";
        #endregion

        /// <summary>
        /// 当前语言(zh-CN, en-US...), 词库按此取文字
        /// </summary>
        public static string Language = "zh-CN";

        #region 指纹
        public static bool IsUseFinger = false;
        public static bool IsFingerLogin = false;
        /// <summary>
        /// 指纹登记窗体打开中
        /// </summary>
        public static bool IsFingerRegister = false;
        /// <summary>
        /// 登记一枚指纹需按压的次数
        /// </summary>
        public static int EnrollCount = 3;
        /// <summary>
        /// 指纹仪可接受的最低图像质量
        /// </summary>
        public static int LowestQuality = 30;
        #endregion

        #region 菜单、权限与词库(B_Menu载入)
        /// <summary>
        /// true: 功能权限表与菜单功能表存于XML文件(xmlFilePath...), false: 存于数据库
        /// </summary>
        public static bool UseXml = false;
        public static string xmlFilePathAuthority = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XML", "Authority.xml");
        public static string xmlFilePathMenuAuth = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XML", "MenuAuthority.xml");
        public static string filePathWordBank = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MultiLanguageXML", "MultiLanguageWordBank.xml");
        /// <summary>
        /// 全部菜单: MenuNo, ParentMenuNo, MenuText, SortNo, IsDefaultEnable
        /// </summary>
        public static DataTable dtMenu;
        /// <summary>
        /// 全部功能权限项: AuthNo, DefaultText, AuthType, WordCode
        /// </summary>
        public static DataTable dtAuthority;
        /// <summary>
        /// 菜单下的功能权限项: MenuNo, AuthNo, AuthType, ParentAuthNo
        /// </summary>
        public static DataTable dtMenuAuth;
        /// <summary>
        /// 词库: WordCode, LanguageCode, LanguageText
        /// </summary>
        public static DataTable dtMultiLanguageWordBank;
        /// <summary>
        /// 不显示的菜单编号
        /// </summary>
        public static ArrayList ArrHideMenu = new ArrayList();
        #endregion
    }
}
