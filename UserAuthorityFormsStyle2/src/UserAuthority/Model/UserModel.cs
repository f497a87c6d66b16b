/*
 * Holds one user row: number, login name, nickname, password, group number, card number, notes and
 * an integer validity flag.
 */
namespace UserAuthority.Model
{
    /// <summary>
    /// 用户
    /// </summary>
    public class UserModel
    {
        public string UserNo { get; set; }
        public string UserName { get; set; }
        public string UserNickName { get; set; }
        public string Password { get; set; }
        public string UserGroupNo { get; set; }
        public string CardNo { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// 1 有效, 0 无效(写入SQL的数字)
        /// </summary>
        public int IsValid { get; set; }
    }
}
