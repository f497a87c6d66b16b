/*
 * Holds one role (user group) row: number, name, name text, notes and an integer validity flag.
 */
namespace UserAuthority.Model
{
    /// <summary>
    /// 角色(用户组)
    /// </summary>
    public class UserGroupModel
    {
        public string GroupNo { get; set; }
        public string GroupName { get; set; }
        public string GroupNameText { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// 1 有效, 0 无效(写入SQL的数字)
        /// </summary>
        public int IsValid { get; set; }
    }
}
